// Stand-in for Google Play Games (GooglePlayGames): there is no sign-in service here. Sign-in succeeds
// once the platform is activated, while the device has a Google account (HasGoogleAccount, the
// stand-in's own setting); scores are kept per leaderboard, and the leaderboard UI is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool HasGoogleAccount = true;
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }

		public readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();
		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			Instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate() {
			Instance ??= new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback) {
			authenticated = Social.Active == this && HasGoogleAccount;
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (authenticated) {
				Scores.TryAdd(board, new List<long>());
				Scores[board].Add(score);
			}
			callback(authenticated);
		}

		public void ShowLeaderboardUI(string board) {
			IEnumerable<long> scores = Scores.GetValueOrDefault(board, new List<long>()).OrderByDescending(s => s);
			Debug.Log("[Play Games] leaderboard " + board + ": " + string.Join(", ", scores));
		}
	}
}
