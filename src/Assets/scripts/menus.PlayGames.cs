public partial class menus : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Stores 1 or 0, which splash reads at startup to decide sign-in and ad setup.
	/// </summary>
	internal void SaveAuthState(bool success) {
		if (success)
			UnityEngine.PlayerPrefs.SetInt("Authenticated", 1);
		else
			UnityEngine.PlayerPrefs.SetInt("Authenticated", 0);
	}

	/// <summary>
	/// Takes the sign-in result and opens the UI only when it is true.
	/// </summary>
	internal void ShowLeaderboard(bool success) {
		if (success)
			UnityEngine.Social.ShowLeaderboardUI();
	}

	internal void ShowAchievements(bool success) {
		if (success)
			UnityEngine.Social.ShowAchievementsUI();
	}
}
