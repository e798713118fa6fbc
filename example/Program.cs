using System;
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Does Unity's part: builds the scene and plays it at 50 frames a second as a player would,
/// printing what the player sees.
/// </summary>
public static class Program {
	const float FrameTime = 0.02f;

	static bool Shown(Component panel) => panel.gameObject.activeSelf;

	public static void Main() {
		UnityEngine.Random.InitState(1);
		Scene scene = new Scene();
		GameController game = scene.Game;
		Host.Frame(FrameTime);
		Console.WriteLine("Signed in: " + Social.localUser.authenticated + "; start panel shown: " + Shown(game.StartPanel));

		Console.WriteLine("-- Start pressed; the dog herds the flock");
		Host.Press(game.StartGame);
		for (int frame = 1; !Shown(game.EndPanel); frame++) {
			// While the flock is in the left half of the view, the press is held just left of its
			// centre, so the dog herds it right.
			Vector3 center = game.BoidController.transform.position + (Vector3)game.BoidController.FlockCenter;
			Vector3 pointer = Camera.main.WorldToScreenPoint(center - new Vector3(1.5f, 0, 0));
			Host.SetPointer(pointer, pointer.x < Screen.width / 2);
			bool lost = game.LostSoundSource.isPlaying;
			Host.Frame(FrameTime);
			if (!lost && game.LostSoundSource.isPlaying) {
				Console.WriteLine("A sheep got out of the view: lost sound");
			}
			if (frame % 50 == 25) {
				Console.WriteLine("timer " + game.Timer.View.text + ", shelter " + scene.SheepCount.View.text + ", flock " + game.BoidController.FlockSize + ", scroll " + game.SideScroller.transform.position.x.ToString("0.0"));
			}
		}
		Host.SetPointer(Vector2.zero, false);
		Console.WriteLine("-- Round over: end panel, timer " + game.Timer.View.text + ", recording " + Everyplay.IsRecording + ", time metadata " + Everyplay.Metadata["time"]);

		Console.WriteLine("-- The Everyplay and leaderboard buttons");
		Host.Press(scene.EveryplayButtons.Show);
		Host.Press(scene.EveryplayButtons.ShowSharingModal);
		Host.Press(scene.Social.ShowLeaderboard);

		// Play again, with rounds left to run out, until PrepareGame shows the ad panel.
		for (Host.Press(game.PrepareGame); !Shown(game.AdPanel); Host.Press(game.PrepareGame)) {
			Console.WriteLine("-- Play again: start panel shown: " + Shown(game.StartPanel) + "; start pressed, no herding");
			Host.Press(game.StartGame);
			while (!Shown(game.EndPanel)) {
				Host.Frame(FrameTime);
			}
			Console.WriteLine("Round over after " + game.Timer.View.text + " s");
		}
		Console.WriteLine("-- Play again: ad panel");
		for (string count = null; Shown(game.AdPanel); Host.Frame(FrameTime)) {
			if (game.AdPanelCountdownText.text != count) {
				count = game.AdPanelCountdownText.text;
				Console.WriteLine("Ad panel: " + count);
			}
		}
		Console.WriteLine("Start panel shown: " + Shown(game.StartPanel));

		Console.WriteLine("-- A new start on a device with no Google account");
		PlayGamesPlatform.HasGoogleAccount = false;
		scene = new Scene();
		Host.Frame(FrameTime);
		Console.WriteLine("Dialog: " + scene.Dialog.titleLabel.text + ": " + scene.Dialog.copytextLabel.text + "; start panel shown: " + Shown(scene.Game.StartPanel));
		Host.Press(scene.Dialog.Close);
		Console.WriteLine("Dialog closed; start panel shown: " + Shown(scene.Game.StartPanel));
	}
}
