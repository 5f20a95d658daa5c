/*
 * Logs a message when the options menu item is clicked.
 */
using UnityEngine;

public class optionScript : menuScript {
    void OnMouseDown() {

        Debug.Log("Starting up Options Dialog");
    }
}
