/*
 * Holds a suit number with an array of ids.
 */
using UnityEngine;

public class SuitClass
{
    public int suit;
    public int[] ids;
}
