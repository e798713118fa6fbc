using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Implements SocialInterface on Google Play Games. Init configures and activates the Play Games
/// platform, after which Unity's Social calls for sign-in, score reporting and authentication state
/// go through it. Init must run before the other methods.
/// </summary>
public class SocialControllerAndroid : SocialInterface {

	private const string leaderboardID = "YOUR_LEADERBOARD_ID";

	public void Init() {
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
	}

	public void Authenticate(Action<bool> callback) {
		Social.localUser.Authenticate(callback);
	}

	public void ReportScore (long score, Action<bool> callback) {
		Debug.Log("Reporting score " + score + " on leaderboard: " + leaderboardID);
		Social.ReportScore(score, leaderboardID, callback);
	}

	public void ShowLeaderboardUI () {
		// Opens the single configured leaderboard through the platform instance directly.
		PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
	}

	public bool IsAuthenticated() {
		return Social.localUser.authenticated;
	}

	public void AuthenticationFailed () {
		// Needs AlertDialog.Instance, which is set once the dialog's Start has run.
		AlertDialog.Instance.ShowDialog("Authentication failed", "Please check your Google Account under your device's main Settings -> Accounts");
	}
}
