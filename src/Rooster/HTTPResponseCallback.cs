/*
 * Carries a response body; HTTPClientMain fills json with the downloaded text.
 */
using UnityEngine;


namespace Rooster
{
    public class HTTPResponseCallback
    {
        public string json;
    }
}
