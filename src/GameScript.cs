using UnityEngine;
using System.Collections.Generic;
using Rooster;

/// <summary>
/// The game scene's controller: deals a new game and answers a tap on a card.
/// </summary>
public class GameScript : SingletonGame<GameScript> {
    // 1 or 3 cards drawn from the deck at a time.
    public static int cardsToDraw = 1;

    public pileDeck deckPile;
    public pileWaste wastePile;
    public pileTable[] tablePile = new pileTable[7];
    public pileSuit[] suitPile = new pileSuit[4];

    void Start() {
        deckPile = new pileDeck(new Vector3(-3.6f, 2f, 0), "deck", SolitaireEnum.pileDeck);
        wastePile = new pileWaste(new Vector3(-2.4f, 2f, 0), "waste", SolitaireEnum.pileWaste);
        for (int i = 0; i < tablePile.Length; i++) {
            tablePile[i] = new pileTable(new Vector3(-3.6f + 1.2f * i, 0.5f, 0), "table" + i, SolitaireEnum.pileTable);
            tablePile[i].index = i;
        }
        for (int i = 0; i < suitPile.Length; i++) {
            suitPile[i] = new pileSuit(new Vector3(0f + 1.2f * i, 2f, 0), "suit" + i, SolitaireEnum.pileSuit);
        }

        List<Card> cards = new List<Card>();
        for (int id = 0; id < 52; id++) {
            cards.Add(new Card(id));
        }
        for (int i = cards.Count - 1; i > 0; i--) {
            int j = Random.Range(0, i + 1);
            Card card = cards[i];
            cards[i] = cards[j];
            cards[j] = card;
        }

        // Table pile i gets i + 1 cards, the deck the other 24.
        int next = 0;
        for (int i = 0; i < tablePile.Length; i++) {
            tablePile[i].IsStartGame = true;
            for (int j = 0; j <= i; j++) {
                tablePile[i].addCard(cards[next++]);
            }
        }
        for (; next < cards.Count; next++) {
            deckPile.addCard(cards[next]);
        }
        fireUpdate();
    }

    public void fireUpdate() {
        deckPile.drawDeck();
        wastePile.drawDeck();
        foreach (pileTable pile in tablePile) {
            pile.drawDeck();
        }
        foreach (pileSuit pile in suitPile) {
            pile.drawDeck();
        }
    }

    public pileSuit GetPileSuit(int suit) {
        return suitPile[suit];
    }

    /// <summary>
    /// A deck card draws cardsToDraw cards (or what is left) face up onto the waste, one move; the
    /// top card of the waste or of a table pile goes to its suit pile when it fits there.
    /// </summary>
    public void OnClickCard(Card card) {
        if (deckPile.cards.Contains(card)) {
            for (int i = 0; i < cardsToDraw && deckPile.count() > 0; i++) {
                Card top = deckPile.lastCard();
                deckPile.removeCard(top);
                top.flip();
                wastePile.addCard(top);
            }
            GameManager.Instance.UpdateMove();
        } else {
            Pile pile = wastePile.lastCard() == card ? wastePile : null;
            foreach (pileTable table in tablePile) {
                if (table.lastCard() == card) pile = table;
            }
            if (pile != null && GameManager.Instance.IsAutoAddSuit(card)) {
                GameManager.Instance.AutoAddCardToSuit(card, pile);
            }
        }
        fireUpdate();
    }
}
