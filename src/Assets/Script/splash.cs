/// <summary>
/// Runs the splash screen. It fits the scaled transform to the screen shape, picks per-store
/// settings, restores sign-in, and later loads scene 1.
/// </summary>
[System.Serializable]
public class splash : UnityEngine.MonoBehaviour {
	public UnityEngine.Transform ScaledTransform;
	public string appVersion;
	public int Store;
	public string[] bundleID;
	public string[] appName;
	public string[] propertyID;
	private int splash_count;

	public splash() => appVersion = "1.2.3";

	public void Awake() {
		UnityEngine.Screen.sleepTimeout = -1;
		// With x scale 2 on a 1920 by 1080 screen, y becomes 0.5 × 2 × 1.778 ≈ 1.78.
		float screen_ratio = (1f * UnityEngine.Screen.width) / UnityEngine.Screen.height;
		UnityEngine.Vector3 scale = ScaledTransform.localScale;
		scale.y = (0.5f * scale.x) * screen_ratio;
		ScaledTransform.localScale = scale;
		PRSettings.Store = Store;
		// Store indexes every per-store array, so each array needs at least Store + 1 entries.
		PRSettings.bundleID = bundleID[Store];
		PRSettings.appName = appName[Store];
		PRSettings.propertyID = propertyID[Store];
		PRSettings.appVersion = appVersion;
		// The int overload of Random.Range excludes its maximum, so this yields 1 to 999998.
		PRSettings.clientID = UnityEngine.Random.Range(1, 999999).ToString();
		GoogleAnalytics.SetRes();
	}

	public void Start() {
		GooglePlayGames.PlayGamesPlatform.Activate();
		// The "Authenticated" value comes from menus.SaveAuthState, so sign-in is retried silently
		// only after an earlier success.
		if (UnityEngine.PlayerPrefs.HasKey("Authenticated")) {
			if (UnityEngine.PlayerPrefs.GetInt("Authenticated") == 1 && !UnityEngine.Social.localUser.authenticated)
				UnityEngine.Social.localUser.Authenticate((bool success) => {
				});
		}
		GoogleAnalytics.LogScreen("Splash");
	}

	public void Update() {
		// Waits about 150 frames. Ads start only for stores 1 and 3, and only when an earlier
		// sign-in result was stored.
		if (splash_count > 150) {
			if (Store == 1 || Store == 3)
				if (UnityEngine.PlayerPrefs.HasKey("Authenticated"))
					GoogleAds.InitAdmob();
				else
					GoogleAds.launch = false;
			UnityEngine.Application.LoadLevel(1);
		}
		splash_count += 1;
	}
}
