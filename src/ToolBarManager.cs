/*
 * Activates the toolbar and the complete button, which the game scene builds inactive; a complete
 * click hides that button, then calls GameManager.AutoComplete.
 */
using UnityEngine;
using Rooster;

public class ToolBarManager : SingletonGame<ToolBarManager> {
    public GameObject toolBar;
    public GameObject btnComplete;

    public void ShowButtonComplete() {
        btnComplete.SetActive(true);
    }

    public void ShowToolBar() {
        toolBar.SetActive(true);
    }

    // Wired in the scene to the complete button's click.
    public void OnClickComplete() {
        btnComplete.SetActive(false);
        GameManager.Instance.AutoComplete();
    }
}
