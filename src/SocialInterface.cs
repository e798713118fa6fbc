using System;

/// <summary>
/// A platform's game service: sign-in, scores and the leaderboard.
/// </summary>
public interface SocialInterface {
	void Init();
	void Authenticate(Action<bool> callback);
	void ReportScore(long score, Action<bool> callback);
	void ShowLeaderboardUI();
	bool IsAuthenticated();
	void AuthenticationFailed();
}
