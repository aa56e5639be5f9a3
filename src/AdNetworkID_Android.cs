/*
 * Holds ad network, email and store settings as public static fields, and starts the StartApp ad
 * wrapper through LoadAdNetworks, which runs only on Android.
 */
using UnityEngine;

public class AdNetworkID_Android
{
	/// <summary>
	/// Set only by LoadAdNetworks, and only on an Android device.
	/// </summary>
	private static bool loaded;

	public AdNetworkID_Android ()
	{
	}

	//AdmobID
	public static string AD_MOB_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public static string AD_MOB_INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

	//Heyzap
	public static string HEYZAP_PUBLISHER_ID = "";

	//UnityAds
	public static string UnityAD_App_id = "";

	//EMAIL
	public static string EMAIL_SUBJECT = "";
	public static string EMAIL_VERSION = "1.0";
	public static string EMAIL_ID = "";

	//Google PlayStore
	public static string PACKAGE_NAME = "com.examplegames.coachbus.offroadtourist";

	//Leadbolt
	public static string leadboltApiKey = "";

	// MORE APPS
	public static string MORE_APPS_URL = "market://search?q=pub:Example+Games";

	public static void LoadAdNetworks()
	{
		// In the editor or on any other platform nothing is started and loaded stays false.
		if (Application.platform == RuntimePlatform.Android) {
			loaded = true;
			Debug.Log("LoadAdNetworks called");
			// The wrapper is initialised before an ad is requested.
			StartApp.StartAppWrapper.init();
			StartApp.StartAppWrapper.loadAd ();
		}
	}
}
