using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Rooster
{
    /// <summary>
    /// Routes every request through url (set in the inspector) plus a per-call suffix.
    /// </summary>
    public class HTTPClientMain : MonoBehaviour
    {

        //tao bien dinh nghia object tu chinh dang class
        private static HTTPClientMain ins;

        public string url;

        /// <summary>
        /// Looked up once from the scene and cached; stays null if no HTTPClientMain exists.
        /// </summary>
        public static HTTPClientMain Instance
        {
            get
            {
                if (ins == null)
                {
                    ins = GameObject.FindObjectOfType<HTTPClientMain>();
                }
                return ins;
            }
        }

        /// <summary>
        /// Hàm tổng quát cho các phương thức POST của HTTP
        /// </summary>
        /// <param name="urlPost">Khi lay data khac thi viet noi url chinh. vd: url + urlPost. vd tiep: static string url_get = "story"; </param>
        /// <param name="data">du lieu gui di; moi cap ("key","value") duoc dat vao form bang AddField</param>
        /// <param name="callback">goi callback</param>
        public void POST(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataPost(urlPost , data, callback));
        }

        /// <summary>
        /// Lấy GET
        /// </summary>
        /// <param name="urlGet">duong dan noi sau url chinh</param>
        /// <param name="callback">goi callback</param>
        public void GET(string urlGet, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlGet, callback));
        }

        public void GET(string urlGet , Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlGet, data, callback));
        }

        /// <summary>
        /// goi POST
        /// </summary>
        IEnumerator GetDataPost(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            // An empty form is still sent when data is null, so the request stays a POST.
            WWWForm form = new WWWForm();
            if (data != null)
            {
                foreach (var item in data)
                {
                    form.AddField(item.Key, item.Value);
                }
            }
           
            Debug.Log("[HTTP-POST] : " + url + urlPost);
            WWW download = new WWW(url + urlPost, form);
            // Errors are not inspected: the callback gets download.text whatever the outcome, so
            // callers must cope with empty or non-JSON text.
            yield return download;


            //Dua ket qua tra ve
            if (callback != null)
            {
                HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
                callback(res);
            }
        }

        /// <summary>
        /// goi GET
        /// </summary>
        IEnumerator GetDataGet(string urlGet, Action<HTTPResponseCallback> callback)
        {
            WWW download = new WWW(url + urlGet);
            Debug.Log("[HTTP-GET] : " + url + urlGet);

            yield return download;

            //Dua ket qua tra ve
            if (callback != null)
            {
                HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
                callback(res);
            }
        }

        IEnumerator GetDataGet(string urlGet, Dictionary<string , string> data, Action<HTTPResponseCallback> callback)
        {
            // Appends the query string to the route, e.g. "list" with {a:1,b:2} becomes
            // "list?a=1&b=2".
            urlGet += HTTPData.GenerateURL(data);
            Debug.Log("[HTTP-GET] : " + url + urlGet);
            WWW download = new WWW(url + urlGet);
            yield return download;

            //Dua ket qua tra ve
            if (callback != null)
            {
                HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
                callback(res);
            }
        }
    }
}
