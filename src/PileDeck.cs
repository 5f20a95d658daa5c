/*
 * The deck pile, with only Pile's behaviour; a tap on its cards draws onto the waste.
 */
using UnityEngine;

public class pileDeck: Pile {
    public pileDeck(Vector3 position, string name, SolitaireEnum type):base(position, name, type) {
    }
}
