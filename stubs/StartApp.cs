// Stand-in for the StartApp ad SDK: no ad network is reached; an ad is loaded and shown in memory.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static bool initialized, adLoaded;
        public static int adsShown;

        public static void init()
        {
            initialized = true;
            Debug.Log("StartApp: init");
        }

        /// <summary>Loads only once init has started the SDK.</summary>
        public static void loadAd()
        {
            adLoaded = initialized;
            Debug.Log(adLoaded ? "StartApp: ad loaded" : "StartApp: not initialised, no ad loaded");
        }

        public static void showAd()
        {
            if (!adLoaded) return;
            adLoaded = false;
            adsShown++;
            Debug.Log("StartApp: ad shown");
        }

        /// <summary>Shows a loaded ad and returns true; false when none is loaded.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (!adLoaded) return false;
            showAd();
            return true;
        }
    }
}
