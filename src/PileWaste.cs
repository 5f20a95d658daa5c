/*
 * Places waste cards on anchor points taken from GameManager's wastePointList, then saves them. In
 * a one-card draw every card tweens onto the first point. In a three-card draw, up to three cards
 * fan across the first three points, and a longer pile stacks all but its last two cards on the
 * first point.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class pileWaste: Pile {
    private List<Transform> wasteList;

    public pileWaste(Vector3 position, string name, SolitaireEnum type):base(position, name, type) {       
        wasteList = GameManager.Instance.wastePointList;
    }

    public override void drawDeck() {
        // placeMoreThanThreeCards re-places the cards that placeCards skips when a three-card draw
        // has more than three cards.
        placeCards();
        placeMoreThanThreeCards();
        GameSave.SaveWaste(cards);
    }
    public void placeCards() {
        if (cards.Count == 0) return;
        if (GameScript.cardsToDraw == 1) {
            Transform waste = wasteList[0];
            for (int i = 0; i < cards.Count; i ++){
                cards[i].gameobject.transform.DOMove(waste.position, 0.3f);
                // Sort order 150 plus the index keeps each later card drawn above the earlier
                // ones, so the third card gets 152.
                cards[i].SetOrder(150 + i);

            }
        } else if (GameScript.cardsToDraw == 3) {
            if (cards.Count > 3) return;
            for (int i = 0; i < cards.Count; i++) {
                cards[i].gameobject.transform.DOMove(wasteList[i].position, 0.3f);
                cards[i].SetOrder(150 + i);
            }
        }
    }

    public void placeMoreThanThreeCards() {
        if (cards.Count < 4) return;
        if (GameScript.cardsToDraw == 3) {
            int point = 0;
            for (int i = 0; i < cards.Count; i++) {
                // With five cards, indices 0 to 2 stack on point 0, and indices 3 and 4 go to
                // points 1 and 2.
                if (i <= cards.Count - 3)
                    cards[i].gameobject.transform.DOMove(wasteList[0].position, 0.2f);
                else {
                    point++;
                    cards[i].gameobject.transform.DOMove(wasteList[point].position, 0.3f);
                }
                cards[i].SetOrder(150 + i);
            }
        }
    }
}
