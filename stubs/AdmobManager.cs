// Stand-in for Rooster.AdmobManager, the ad service: its calls only log.
using UnityEngine;

namespace Rooster
{
    public class AdmobManager
    {
        public static readonly AdmobManager Instance = new AdmobManager();

        public void HideBanner()
        {
            Debug.Log("[Admob] HideBanner");
        }

        public void RequestInterstitial()
        {
            Debug.Log("[Admob] RequestInterstitial");
        }
    }
}
