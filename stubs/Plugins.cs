// Stand-ins for the outside plug-ins that the scripts call. None reaches a service: each writes what
// it was asked to Engine.Outside, where the example and the tests can see it.
//  - UnityScript.Lang.Extensions: the UnityScript runtime's array length (ChallengeList).
//  - GooglePlayGames.PlayGamesPlatform: the Play Games sign-in service (splash); the sign-in itself is Social's.
//  - GoogleAds: the AdMob plug-in (splash, menus); it shows no ad.
//  - GoogleAnalytics and PRSettings: the analytics plug-in and its settings (splash, menus).
using UnityEngine;

namespace UnityScript.Lang {
	public static class Extensions {
		public static int get_length(System.Array array) => array.Length;
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static void Activate() => Engine.Outside.Add("Play Games activated");
	}
}

public static class GoogleAds {
	public static bool launch = true;
	public static void InitAdmob() => Engine.Outside.Add("ads started");
	public static void ShowAdmob() => Engine.Outside.Add("ad shown");
}

public static class PRSettings {
	public static int Store;
	public static string bundleID, appName, propertyID, appVersion, clientID;
}

public static class GoogleAnalytics {
	public static string resolution;
	public static void SetRes() => resolution = Screen.width + "x" + Screen.height;
	public static void LogScreen(string screen) => Engine.Outside.Add("analytics screen: " + screen);
}
