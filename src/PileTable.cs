/*
 * Lays out a tableau pile as a downward column and keeps its top card face up. While IsStartGame
 * is set, cards tween into place with staggered delays, and a timed callback plays the deal sound
 * and clears the flag. Otherwise cards snap into place and the pile is saved. ExistCardInvisible
 * reports whether any card is still face down.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class pileTable: Pile {
    public bool IsStartGame = false;

    public pileTable(Vector3 position, string name, SolitaireEnum type):base(position, name, type) {
    }

    public override void drawDeck() {
        float pilex = gameobject.transform.position.x;
        float piley = gameobject.transform.position.y;
        float pilez = gameobject.transform.position.z;

        int i = 0;
        foreach (Card card in cards) {
            pilez += -0.005f;
            card.SetOrder(i);
            
            if(IsStartGame) {
                // Card i starts moving after 0.2 times i seconds, so the fourth card waits 0.6
                // seconds before its 0.3 second tween.
                card.gameobject.transform.DOMove(new Vector3(pilex,piley,pilez), 0.3f)
                .SetEase(Ease.Linear)
                .SetDelay(0.2f * i);
            } else {
                card.gameobject.transform.position = new Vector3 (pilex, piley, pilez);
            }
            
            if (card.isVisible()) {
                // Two face-down cards followed by one face-up card leave the fourth card at the
                // pile's y minus 0.66.
                piley += -0.36f;
            } else {
                piley += -0.15f;
            }
             
            i++;
        } 
        
        if (lastCard() != null) {
            if (!lastCard().isVisible()) {          
                lastCard().flip();
            }
        }

        if(IsStartGame) {
            DOTween.Sequence().AppendInterval( cards.Count * 0.2f ).AppendCallback( () => {
                SoundManager.Instance.PlaySound("newdeal");
                IsStartGame = false;
                });
        } else {
            GameSave.SaveTable(index, cards);
        }
    }

    public bool ExistCardInvisible() {
        foreach (Card card in cards) {
            if (!card.isVisible()) return true;
        }
        return false;
    }
}
