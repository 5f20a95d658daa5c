/*
 * Shows a grid of other games fetched as JSON. Start requests url through HTTPClientMain and
 * parses a MoreGameData whose data array holds image, name and url per game. ShowMoreGame then
 * adds one item per game, choosing the landscape or portrait prefab from screenType.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rooster
{
    public class MoreGame
    {
        public string image;
        public string name;
        public string url;
    }

    public class MoreGameData
    {
        public MoreGame[] data;
    }
    public class MoreGameManager : Singleton<MoreGameManager>
    {
        public string sceneBack;
        public string url;
        public MoreGameItem item;
        public MoreGameItem itemP;
        public UIGrid grid;
        public ScreenType screenType;


        void Start()
        {
            HTTPClientMain.Instance.GET(url, (response) =>
            {
                var list = JsonUtils.ParserDataFromJsonString<MoreGameData>(response.json);
                ShowMoreGame(list.data.ToList());
            });
        }

        public void ShowMoreGame(List<MoreGame> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var game = NGUITools.AddChild(grid.gameObject, screenType == ScreenType.LandScape ? item.gameObject : itemP.gameObject); 
                var moreGameItem = game.GetComponent<MoreGameItem>();
                moreGameItem.url = list[i].url;
                moreGameItem.txtName.text = list[i].name;

                // Icons download in parallel coroutines, and the grid is repositioned right away
                // without waiting for them.
                StartCoroutine(DownloadIcon(moreGameItem.image, list[i].image));
            }
            grid.Reposition();
        }

        IEnumerator DownloadIcon(UITexture icon, string url)
        {
            WWW www = new WWW(url);
            yield return www;
            Shader shader = Shader.Find("Unlit/Transparent Colored");
            // The texture is assigned only when that shader is found, and the request is disposed
            // either way.
            if (shader != null)
            {
                icon.mainTexture = www.texture;
            }
            www.Dispose();
        }

        public void OnClickBack()
        {
            Application.LoadLevel(sceneBack);
        }
    }
}
