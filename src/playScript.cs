/*
 * Loads the scene named game when this menu item is clicked.
 */
using UnityEngine;

public class playScript : menuScript {

    void OnMouseDown() {

        Debug.Log("Starting Game...");

        Application.LoadLevel("game");

    }
}
