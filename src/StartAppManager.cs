using UnityEngine;

public class StartAppManager
{
    /// <summary>
    /// Shows the loaded StartApp ad and loads the next one.
    /// </summary>
    public static void ShowStartApp_Interstitial()
    {
        StartApp.StartAppWrapper.showAd();
        StartApp.StartAppWrapper.loadAd();
    }
}
