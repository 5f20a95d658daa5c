using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the piles in PlayerPrefs as JSON: a table pile as a TableClass, the waste as its card ids.
/// </summary>
public class GameSave {
    public static void SaveTable(int index, List<Card> cards) {
        TableClass table = new TableClass();
        table.tableId = index;
        table.ids = new int[cards.Count];
        table.fronts = new bool[cards.Count];
        for (int i = 0; i < cards.Count; i++) {
            table.ids[i] = cards[i].id;
            table.fronts[i] = cards[i].isVisible();
        }
        PlayerPrefs.SetString("table" + index, JsonUtils.ExportDataString(table));
    }

    public static void SaveWaste(List<Card> cards) {
        PlayerPrefs.SetString("waste", JsonUtils.ExportDataString(cards.ConvertAll(card => card.id)));
    }
}
