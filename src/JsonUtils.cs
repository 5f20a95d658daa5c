using JsonFx.Json;
using UnityEngine;

public class JsonUtils
{
    /// <summary>
    /// The path is relative to a Resources folder and has no extension; a missing asset leaves
    /// textAsset null.
    /// </summary>
    public static T ParserDataFromTxtFile<T>(string path)
    {
        TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        return JsonReader.Deserialize<T>(textAsset.text);
    }

    public static string ExportDataString<T>(T inputDataObj)
    {
        return JsonWriter.Serialize(inputDataObj);
    }

    public static T ParserDataFromJsonString<T>(string json)
    {
        return JsonReader.Deserialize<T>(json);
    }
}
