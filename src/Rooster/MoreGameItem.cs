/*
 * Holds one listed game's name label, icon texture and url, and opens the url when NGUI sends
 * OnClick.
 */
using UnityEngine;

namespace Rooster
{
    public class MoreGameItem : MonoBehaviour
    {
        public UILabel txtName;
        public UITexture image;
        public string url;
        void OnClick()
        {
            Application.OpenURL(url);
        }
    }
}
