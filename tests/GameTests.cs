using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine stand-in is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	readonly Scene scene;
	readonly GameController game;

	public GameTests() {
		// A fixed seed keeps random spawn spots, sheep waits and tree rotations the same on every
		// run.
		UnityEngine.Random.InitState(3);
		scene = new Scene();
		game = scene.Game;
		Run(0.1f);
	}

	static void Run(float seconds) {
		// Rounding turns the float quotient into an exact frame count, so 1.5 s is 75 frames and
		// 0.1 s is 5.
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) {
			Host.Frame(0.02f);
		}
	}

	static string Output(Action action) {
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		action();
		Console.SetOut(console);
		return output.ToString();
	}

	static bool Shown(Component panel) => panel.gameObject.activeSelf;

	/// <summary>
	/// Takes only direct children that carry a Sheep and builds a fresh array on each call, so
	/// index 0 is always a sheep that still exists.
	/// </summary>
	Transform[] Flock() => game.BoidController.transform.Cast<Transform>().Where(t => t.GetComponent<Sheep>()).ToArray();

	void LoseASheep() {
		// x = -50 is far outside the level bounds, and the five following frames let the exit be
		// handled and the sheep removed.
		Flock()[0].position = new Vector3(-50, 0, 0);
		Run(0.1f);
	}

	[Fact]
	public void ARoundEndsTwoSecondsAfterTheFirstSheepLeaves() {
		// The banner is read from the private field by reflection because the controller does not
		// expose it.
		var banner = (BannerView)typeof(AdsController).GetField("bottomBanner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.AdsController);
		AudioSource sheepSound = game.SheepSoundController.GetComponent<AudioSource>();
		int gameOvers = 0;
		game.GameOver += source => gameOvers++;
		Assert.True(Shown(game.StartPanel) && banner.IsShown);

		Host.Press(game.StartGame);
		Run(1.5f);
		Assert.False(Shown(game.StartPanel) || banner.IsShown);
		Assert.True(Everyplay.IsRecording && sheepSound.isPlaying);
		// After 1.5 s of play the timer text shows whole seconds as "1".
		Assert.Equal("1", game.Timer.View.text);

		LoseASheep();
		// The first call removes a sheep, so the second call moves a different one.
		LoseASheep();
		Assert.True(game.LostSoundSource.isPlaying);
		Assert.False(Shown(game.EndPanel));
		// This is 2.2 s after the first loss, past the two-second delay before the end panel.
		Run(2);
		Assert.True(Shown(game.EndPanel) && banner.IsShown);
		Assert.False(Everyplay.IsRecording || sheepSound.isPlaying);
		Assert.Equal(1, gameOvers);
		float time = game.Timer.Time;
		Assert.Equal(time, Everyplay.Metadata["time"]);
		// One more second of frames must not change the stored time after game over.
		Run(1);
		Assert.Equal(time, game.Timer.Time);

		Host.Press(game.PrepareGame);
		Assert.True(Shown(game.StartPanel));
		Assert.Equal("0", game.Timer.View.text);
	}

	[Fact]
	public void TheFlockSpawnsInItsBoxSteersWithinItsSpeedsAndResets() {
		BoidController flock = game.BoidController;
		Host.Press(game.StartGame);
		Assert.Equal(20, Flock().Length);
		// Each sheep starts within 2 units of the controller on both axes.
		Assert.All(Flock(), s => Assert.True(Math.Abs(s.localPosition.x) <= 2 && Math.Abs(s.localPosition.y) <= 2));

		flock.MinVelocity = 2;
		flock.MaxVelocity = 3;
		Run(1);
		// The 0.001 margin allows float error at the 2 and 3 speed limits.
		Assert.All(Flock(), s => Assert.InRange(s.GetComponent<Rigidbody2D>().velocity.magnitude, 1.999f, 3.001f));
		// Velocity is averaged before the extra frame and position after it, and the test expects
		// FlockVelocity and FlockCenter to match those two samples.
		Vector2 velocity = Flock().Aggregate(Vector2.zero, (sum, s) => sum + s.GetComponent<Rigidbody2D>().velocity) / 20;
		Host.Frame(0.02f);
		Vector2 center = Flock().Aggregate(Vector2.zero, (sum, s) => sum + (Vector2)s.localPosition) / 20;
		Assert.Equal(center, flock.FlockCenter);
		Assert.Equal(velocity, flock.FlockVelocity);
		// FlockCenter is local, so the chased object's world x is that centre plus the
		// controller's x, to 4 places.
		Assert.Equal(center.x + flock.transform.position.x, flock.Chasee.transform.position.x, 4);

		Transform lost = Flock()[0];
		LoseASheep();
		// Unity's == on a destroyed object returns true, showing the lost sheep was destroyed.
		Assert.True(lost == null);
		Assert.Equal(19, flock.FlockSize);
		Run(2);
		Host.Press(game.PrepareGame);
		Host.Press(game.StartGame);
		// A new round after PrepareGame respawns the full 20.
		Assert.Equal(20, flock.FlockSize);
		Assert.Equal(20, Flock().Length);
	}

	[Fact]
	public void WhilePressedTheDogPushesBodiesInReachAwayButNotWolves() {
		Host.Press(game.StartGame);
		// Stopping the scroller keeps the screen-to-world mapping fixed for the pointer checks.
		game.SideScroller.Speed = 0;
		Vector3 at = Camera.main.ScreenToWorldPoint(new Vector3(200, 240, 0));
		Rigidbody2D body = new GameObject().AddComponent<Rigidbody2D>();
		Rigidbody2D wolf = new GameObject().AddComponent<Rigidbody2D>();
		wolf.gameObject.AddComponent<Wolf>();
		foreach (Rigidbody2D b in new[] { body, wolf }) {
			b.gameObject.AddComponent<CircleCollider2D>().radius = 0.25f;
		}
		// The body is 1 unit right of the press point and the wolf 1 unit above, both within
		// reach.
		body.transform.position = at + new Vector3(1, 0, 0);
		wolf.transform.position = at + new Vector3(0, 1, 0);

		Host.SetPointer(new Vector2(200, 240), true);
		Host.Frame(0.02f);
		Assert.True(game.Sheepdog.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(at.x, game.Sheepdog.transform.position.x, 4);
		// A push of 10 per second over one 0.02 s frame gives 0.2 along +x, away from the dog.
		Assert.Equal(new Vector2(10 * 0.02f, 0), body.velocity);
		Assert.Equal(Vector2.zero, wolf.velocity);

		Host.SetPointer(new Vector2(200, 240), false);
		Host.Frame(0.02f);
		Assert.False(game.Sheepdog.GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void SheepInAndOutOfTheShelterChangeTheCount() {
		Host.Press(game.StartGame);
		Host.Frame(0.02f);
		Transform sheep = Flock()[0];
		sheep.position = scene.Shelter.transform.position;
		Host.Frame(0.02f);
		// The count is shown as three zero-padded digits.
		Assert.Equal("001", scene.SheepCount.View.text);
		sheep.position = scene.Shelter.transform.position + new Vector3(0, 3, 0);
		Host.Frame(0.02f);
		Assert.Equal("000", scene.SheepCount.View.text);
	}

	[Fact]
	public void GroundTilesSpawnAheadEdgeToEdgeWithTreesAndStartGameResetsThem() {
		// Twenty units per second for 2 s scrolls about 40 units, spawning several tiles.
		game.SideScroller.Speed = 20;
		Run(2);
		game.SideScroller.Speed = 0;
		Run(0.1f);
		float view = game.SideScroller.transform.position.x;
		Ground[] tiles = game.GroundGenerator.transform.Cast<Transform>().Select(t => t.GetComponent<Ground>()).ToArray();
		Assert.InRange(tiles[0].BackgroundSpriteRenderer.bounds.max.x, view - 25, view);
		Assert.True(tiles.Last().BackgroundSpriteRenderer.bounds.max.x > view + 8.4f);
		for (int i = 1; i < tiles.Length; i++) {
			// Each tile's left edge meets the previous right edge, and neighbours never share a
			// sprite.
			Assert.Equal(tiles[i - 1].BackgroundSpriteRenderer.bounds.max.x, tiles[i].BackgroundSpriteRenderer.bounds.min.x, 4);
			Assert.NotSame(tiles[i - 1].BackgroundSpriteRenderer.sprite, tiles[i].BackgroundSpriteRenderer.sprite);
		}
		// Single() requires every tile to hold exactly one child, its tree.
		Tree[] trees = tiles.Select(t => t.transform.Cast<Transform>().Single().GetComponent<Tree>()).ToArray();
		Assert.All(trees, t => Assert.Contains(t.GetComponent<SpriteRenderer>().sprite, t.Sprites));
		Assert.All(trees, t => Assert.InRange(t.transform.localPosition.z, -6, -5));
		Assert.True(trees.Select(t => t.transform.rotation).Distinct().Count() > 1);

		Host.Press(game.StartGame);
		Assert.Equal(0, game.SideScroller.transform.position.x);
		Assert.Single(game.GroundGenerator.transform.Cast<Transform>());
		Run(1);
		// Start resets the scroller to x = 0 and one second later it is at x = 2, to 3 places.
		Assert.Equal(2, game.SideScroller.transform.position.x, 3);
	}

	[Fact]
	public void CloudsComeEveryTenSecondsBeyondTheRightEdgeAndGoAScreenPastTheLeft() {
		Transform cloud = scene.Clouds.transform.Cast<Transform>().Single();
		Vector3 screen = Camera.main.WorldToScreenPoint(cloud.position);
		// The first cloud appears between 1550 and 1600 screen pixels, beyond the right edge.
		Assert.InRange(screen.x, 1550, 1600);
		Assert.InRange(screen.y, 0, 480);
		Run(10);
		Assert.Equal(2, scene.Clouds.transform.Cast<Transform>().Count());
		// Over 10 s the first cloud must move left by more than 2 * 10 * 48 = 960 pixels.
		Assert.True(Camera.main.WorldToScreenPoint(cloud.position).x < screen.x - 2 * 10 * 48);
		Run(5);
		// Unity's bool conversion is false once destroyed: the cloud is alive at 15.1 s and gone
		// by 26.1 s.
		Assert.True(cloud);
		Run(11);
		Assert.False(cloud);
	}

	[Fact]
	public void TheBoundsFitTheViewAndRaiseExitsForSheepButNotWolves() {
		Vector2 size = game.LevelBounds.GetComponent<BoxCollider2D>().size;
		// 810 * 5 / 240 = 16.875 and 490 * 5 / 240 is about 10.208.
		Assert.Equal(810 * 5 / 240f, size.x, 4);
		Assert.Equal(490 * 5 / 240f, size.y, 4);
		var exits = new List<BoidFlocking>();
		game.LevelBounds.DidExitBounds += (source, boid) => exits.Add(boid);
		// The wolf is moved out before the round so any exit it raised would already be recorded.
		scene.Wolves.transform.Cast<Transform>().First(t => t.GetComponent<Wolf>()).position = new Vector3(-50, 0, 0);
		Host.Press(game.StartGame);
		Run(0.1f);
		Assert.Empty(exits);
		BoidFlocking sheep = Flock()[0].GetComponent<BoidFlocking>();
		LoseASheep();
		// Only the lost sheep raised an exit, exactly once.
		Assert.Equal(new[] { sheep }, exits);
	}

	[Fact]
	public void EveryFourthPrepareGameCountsDownToTheInterstitialThenShowsTheStartPanel() {
		Host.Press(game.PrepareGame);
		Host.Press(game.PrepareGame);
		Assert.True(Shown(game.StartPanel) && !Shown(game.AdPanel));
		string output = Output(() => {
			// This third press opens the ad panel, which counts 3, 2, 1 at one second each.
			Host.Press(game.PrepareGame);
			foreach (string count in new[] { "3", "2", "1" }) {
				Assert.True(Shown(game.AdPanel));
				Assert.Equal(count, game.AdPanelCountdownText.text);
				Run(1);
			}
		});
		// The interstitial's finish is only visible as printed text.
		Assert.Contains("Finished", output);
		Assert.True(Shown(game.StartPanel) && !Shown(game.AdPanel));
	}

	[Fact]
	public void TheDialogHidesTheVisiblePanelUntilClosed() {
		Assert.Same(scene.Dialog, AlertDialog.Instance);
		Host.Press(() => scene.Dialog.ShowDialog("Title", "Message"));
		Assert.True(Shown(scene.Dialog) && !Shown(game.StartPanel));
		Assert.Equal("Title Message", scene.Dialog.titleLabel.text + " " + scene.Dialog.copytextLabel.text);
		Host.Press(scene.Dialog.Close);
		Assert.True(!Shown(scene.Dialog) && Shown(game.StartPanel));
		// A panel hidden before the dialog opens stays hidden after Close.
		game.StartPanel.gameObject.SetActive(false);
		Host.Press(() => scene.Dialog.ShowDialog("Title", "Message"));
		Host.Press(scene.Dialog.Close);
		Assert.True(!Shown(scene.Dialog) && !Shown(game.StartPanel));
	}

	[Fact]
	public void SignedInTheRoundTimeIsReportedAndWithNoAccountTheDialogShows() {
		Host.Press(game.StartGame);
		Run(3);
		LoseASheep();
		Run(2);
		long time = (long)game.Timer.Time;
		// The score store must hold one entry whose only value is the round time truncated to
		// whole seconds.
		Assert.Equal(new[] { time }, PlayGamesPlatform.Instance.Scores.Values.Single());
		Assert.Contains(": " + time, Output(scene.Social.ShowLeaderboard));

		// The flag is static, so finally restores it for the other tests.
		PlayGamesPlatform.HasGoogleAccount = false;
		try {
			Scene signedOut = new Scene();
			Host.Frame(0.02f);
			Assert.Equal("Authentication failed", signedOut.Dialog.titleLabel.text);
			// Without an account, one frame is enough for the failed sign-in dialog to cover the
			// start panel.
			Assert.True(Shown(signedOut.Dialog) && !Shown(signedOut.Game.StartPanel));
		} finally {
			PlayGamesPlatform.HasGoogleAccount = true;
		}
	}

	[Fact]
	public void TheEveryplayButtonsOpenItsViews() {
		Assert.Contains("recordings", Output(scene.EveryplayButtons.Show));
		Assert.Contains("share", Output(scene.EveryplayButtons.ShowSharingModal));
	}

	[Fact]
	public void ASheepFacesAwayFromItsVelocityAndBleatsHalfASecondAfterAWait() {
		Host.Press(game.StartGame);
		game.SideScroller.Speed = 0;
		Host.Frame(0.02f);
		Sheep sheep = Flock()[0].GetComponent<Sheep>();
		sheep.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		// A 0.001 s frame applies the facing without much movement; z = 1 and w = 0 is a half-turn
		// about z, facing away from +x.
		Host.Frame(0.001f);
		Assert.Equal(1, sheep.Image.transform.rotation.z, 4);
		Assert.Equal(0, sheep.Image.transform.rotation.w, 4);

		Sheep[] flock = Flock().Select(t => t.GetComponent<Sheep>()).ToArray();
		List<int>[] shown = flock.Select(s => new List<int>()).ToArray();
		// 400 frames of 0.02 s cover 8 s, and each sheep's frames with its sound sprite shown are
		// recorded.
		for (int frame = 0; frame < 400; frame++) {
			Host.Frame(0.02f);
			for (int i = 0; i < flock.Length; i++) {
				if (flock[i].SheepSoundRenderer.enabled) {
					shown[i].Add(frame);
				}
			}
		}
		// 20 sheep wait 2 to 7 seconds.
		Assert.All(shown.Where(frames => frames.Any()), frames => Assert.InRange(frames[0], 100, 350));
		// The first sheep's first unbroken run lasts 25 frames, which is 0.5 s.
		Assert.Equal(25, shown[0].TakeWhile((frame, i) => frame == shown[0][0] + i).Count());
	}

	[Fact]
	public void TheWatcherTurnsTowardTheFlocksCentreInTheWorld() {
		Host.Press(game.StartGame);
		Run(0.5f);
		Transform probe = new GameObject().transform;
		probe.position = scene.Watcher.transform.position;
		// The probe looks from the watcher toward the flock centre in world space, giving the
		// rotation the watcher must match.
		probe.LookAt(game.BoidController.transform.position + (Vector3)game.BoidController.FlockCenter);
		Assert.Equal(probe.rotation, scene.Watcher.transform.rotation);
	}
}
