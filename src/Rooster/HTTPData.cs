/*
 * Builds request parameters: CreateData pairs two equal-length arrays into a dictionary, and
 * GenerateURL turns a dictionary into a query string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Rooster
{
    public class HTTPData
    {
        public static Dictionary<string, string> CreateData(string[] keys, string[] values)
        {
            // Arrays of different lengths give an empty dictionary, and a repeated key makes
            // Dictionary.Add throw.
            if (keys.Length < values.Length || keys.Length > values.Length)
            {
                return new Dictionary<string, string>();
            }

            Dictionary<string, string> dics = new Dictionary<string, string>();
            for (int i = 0; i < keys.Length; i++)
            {
                dics.Add(keys[i], values[i]);
            }
            return dics;
        }

        public static string GenerateURL(Dictionary<string , string> data)
        {
            // Pairs are joined as given, e.g. {a:1, b:2} becomes "?a=1&b=2"; an empty dictionary
            // gives "?".
            return "?" + string.Join("&",data.Select(x => x.Key + "=" + x.Value).ToArray());
        }
    }
}
