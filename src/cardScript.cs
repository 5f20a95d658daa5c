/*
 * Forwards a mouse press on a card to GameScript.OnClickCard.
 */
using UnityEngine;

public class cardScript : MonoBehaviour {
    public Card card;

    void OnMouseDown() {
        GameScript.Instance.OnClickCard(card);
    }
}
