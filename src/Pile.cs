using UnityEngine;
using System.Collections.Generic;

public enum SolitaireEnum { pileDeck, pileWaste, pileTable, pileSuit }

/// <summary>
/// A pile of cards at a place on the table; the first card is the bottom one, the last the top.
/// </summary>
public class Pile {
    public GameObject gameobject;
    public List<Card> cards = new List<Card>();
    public int index;

    public Pile(Vector3 position, string name, SolitaireEnum type) {
        gameobject = new GameObject(name);
        gameobject.transform.position = position;
    }

    // Stacks the cards on the pile's own place, later cards on top.
    public virtual void drawDeck() {
        for (int i = 0; i < cards.Count; i++) {
            cards[i].gameobject.transform.position = gameobject.transform.position + new Vector3(0, 0, -0.005f * i);
            cards[i].SetOrder(i);
        }
    }

    public int count() {
        return cards.Count;
    }

    public Card firstCard() {
        return cards.Count > 0 ? cards[0] : null;
    }

    public Card lastCard() {
        return cards.Count > 0 ? cards[cards.Count - 1] : null;
    }

    public void addCard(Card card) {
        cards.Add(card);
    }

    public void removeCard(Card card) {
        cards.Remove(card);
    }

    public List<Card> getCardList() {
        return cards;
    }
}
