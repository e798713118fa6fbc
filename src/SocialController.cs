using UnityEngine;

/// <summary>
/// Signs the player in to the platform's game service, reports each round's time when the game is
/// over, and opens the leaderboard for its button.
/// </summary>
public class SocialController : MonoBehaviour {
	public GameController GameController;

	SocialInterface social;

	void Start () {
		social = new SocialControllerAndroid();
		social.Init();
		Authenticate();

		GameController.GameOver += OnGameOver;
	}

	void Authenticate () {
		social.Authenticate(success => {
			if (!success) {
				social.AuthenticationFailed();
			}
		});
	}

	void OnGameOver (GameController source) {
		if (social.IsAuthenticated()) {
			social.ReportScore((long)source.Timer.Time, success => {
				Debug.Log("Score reported: " + success);
			});
		}
	}

	public void ShowLeaderboard () {
		if (social.IsAuthenticated()) {
			social.ShowLeaderboardUI();
		} else {
			Authenticate();
		}
	}
}
