using UnityEngine;

/// <summary>
/// One of the 52 cards: id / 13 is its suit and id % 13 its rank. It starts face down.
/// </summary>
public class Card {
    public enum Rang { As, Two, Three, Four, Five, Six, Seven, Eight, Nine, Ten, Jack, Queen, King }

    public int id;
    public int suitId;
    public Rang rank;
    public int rankNumber;
    public GameObject gameobject;

    private bool visible;
    private bool scored;
    private tk2dSprite sprite;

    public Card(int id) {
        this.id = id;
        suitId = id / 13;
        rank = (Rang)(id % 13);
        rankNumber = id % 13 + 1;
        gameobject = Object.Instantiate(GameManager.Instance.cardPref);
        gameobject.name = rank + "_" + suitId;
        gameobject.AddComponent<cardScript>().card = this;
        sprite = gameobject.GetComponent<tk2dSprite>();
        sprite.SetSprite("back");
    }

    public bool isVisible() {
        return visible;
    }

    // Turns the card over and shows its face or its back.
    public void flip() {
        visible = !visible;
        sprite.SetSprite(visible ? gameobject.name : "back");
    }

    public void SetOrder(int order) {
        sprite.SortingOrder = order;
    }

    // Whether this card has scored before; from now on it has.
    public bool didCardScore() {
        bool didScore = scored;
        scored = true;
        return didScore;
    }
}
