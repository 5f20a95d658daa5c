using JsonFx.Json;
using UnityEngine;

public class JsonUtils
{
    /// <summary>
    /// The path is relative to a Resources folder and has no extension; a missing asset leaves
    /// helpText null.
    /// </summary>
    public static T ParserDataFromTxtFile<T>(string from_file_txt)
    {
        TextAsset helpText = Resources.Load(from_file_txt, typeof(TextAsset)) as TextAsset;
        T data = JsonReader.Deserialize<T>(helpText.text);
        return data;
    }

    public static string ExportDataString<T>(T inputDataObj)
    {
        return JsonWriter.Serialize(inputDataObj);
    }

    public static T ParserDataFromJsonString<T>(string json)
    {
        T data = JsonReader.Deserialize<T>(json);
        return data;
    }
}
