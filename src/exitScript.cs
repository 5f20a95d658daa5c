/*
 * Quits the application when this menu item is clicked.
 */
using UnityEngine;

public class exitScript : menuScript {
    void OnMouseDown() {

        Debug.Log("Shutting down Application");

        Application.Quit();

    }

}
