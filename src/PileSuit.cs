/*
 * A suit pile with only Pile's behaviour; GameScript keeps four of them, one per suit.
 */
using UnityEngine;

public class pileSuit: Pile {
    public pileSuit(Vector3 position, string name, SolitaireEnum type):base(position, name, type) {
    }
}
