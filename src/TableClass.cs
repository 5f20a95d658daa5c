/*
 * Holds a table id with arrays of ids and front flags.
 */
using UnityEngine;

public class TableClass {

    public int tableId;
    public int[] ids;
    public bool[] fronts;

}
