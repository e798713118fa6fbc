/*
 * Builds a complete scene in code: a camera rig under the scroller, UI panels, ground and cloud
 * generators, a sheep flock and a slower wolf flock spawned from member prefabs, the shelter, the
 * dog, the sounds, and the game and social controllers. Host.Clear first empties whatever an
 * earlier Scene left, so the program can build a second scene. Prefabs are kept out of the frame
 * loop, and only their copies run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as Unity would load it, with every field wired as in the
/// inspector. Start runs in creation order, so what another's Start uses comes first.
/// </summary>
public class Scene {
	public readonly GameController Game;
	public readonly BoidController Wolves;
	public readonly AlertDialog Dialog;
	public readonly Shelter Shelter;
	public readonly SheepCount SheepCount;
	public readonly BoidWatcher Watcher;
	public readonly CloudGenerator Clouds;
	public readonly EveryplayController EveryplayButtons;
	public readonly SocialController Social;

	public Scene() {
		Host.Clear();
		// At 160 dpi a pixel equals a dp. With the camera's default orthographicSize of 5, the 480
		// pixels of height span 10 units, so the 800-pixel width shows about 16.7 units.
		Host.SetScreen(800, 480, 160);

		// The camera rig: the scroller moves the camera, and the level bounds follow the view.
		SideScroller scroller = Add<SideScroller>(null, 0, 0);
		// The camera sits at z -10 under the scroller, so it follows the scroller and looks along
		// +z at the play plane. It is the only camera, so Camera.main finds it.
		Camera camera = Add<Camera>(scroller.transform, 0, 0, -10);
		// Local z 10 under the camera puts the bounds at world z 0, on the play plane.
		LevelBounds bounds = Add<LevelBounds>(camera.transform, 0, 0, 10);
		Trigger<BoxCollider2D>(bounds);
		scroller.LevelBounds = bounds;

		CanvasRenderer startPanel = Add<CanvasRenderer>(null, 0, 0);
		CanvasRenderer endPanel = Add<CanvasRenderer>(null, 0, 0);
		CanvasRenderer adPanel = Add<CanvasRenderer>(null, 0, 0);
		Text countdown = Add<Text>(adPanel.transform, 0, 0);
		Timer timer = Add<Timer>(null, 0, 0);
		timer.View = timer.gameObject.AddComponent<Text>();
		Dialog = Add<AlertDialog>(null, 0, 0);
		Dialog.hidePanels = new[] { startPanel, endPanel };
		Dialog.titleLabel = Add<Text>(Dialog.transform, 0, 0);
		Dialog.copytextLabel = Add<Text>(Dialog.transform, 0, 0);

		AdsController ads = Add<AdsController>(null, 0, 0);

		GroundGenerator ground = Add<GroundGenerator>(null, 0, 0);
		ground.Prefabs = new[] { GroundPrefab(), GroundPrefab() };
		Clouds = Add<CloudGenerator>(null, 0, 0);
		Clouds.Prefab = Add<Cloud>(null, 0, 0);
		Clouds.Prefab.gameObject.AddComponent<SpriteRenderer>();
		Clouds.Prefab.Sprites = new[] { Art(3, 1.5f), Art(4, 2) };
		// Marking the object as a prefab keeps it out of frames and physics; only copies made by
		// Instantiate take part.
		Host.Prefab(Clouds.Prefab.gameObject);

		GameObject sheep = Member(out SpriteRenderer image, out SpriteRenderer bubble);
		// Sheep is added after Member has marked the prefab, and it still ends up on every copy.
		sheep.AddComponent<Sheep>().Image = image;
		sheep.GetComponent<Sheep>().SheepSoundRenderer = bubble;
		BoidController flock = Flock(-3, 0, 4, sheep, bounds);
		// The chasee is a child of the flock's object, so it moves with the flock. The wolves
		// share it below, so they steer after the sheep.
		flock.Chasee = Make(flock.transform, 0, 0);
		flock.MinVelocity = 1.0f;
		flock.MaxVelocity = 4.0f;

		GameObject wolf = Member(out _, out _);
		wolf.AddComponent<Wolf>();
		Wolves = Flock(-7, 3, 2, wolf, bounds);
		Wolves.Chasee = flock.Chasee;
		Wolves.DynamicChasee = false;
		Wolves.FlockSize = 2;
		// The wolves are slower than the sheep: speeds of 0.5 to 2 against 1 to 4.
		Wolves.MinVelocity = 0.5f;
		Wolves.MaxVelocity = 2.0f;

		Shelter = Add<Shelter>(null, 4, -3);
		Trigger<BoxCollider2D>(Shelter).size = new Vector2(3, 3);
		SheepCount = Add<SheepCount>(null, 0, 0);
		SheepCount.View = SheepCount.gameObject.AddComponent<Text>();
		SheepCount.LevelBounds = bounds;
		SheepCount.Shelter = Shelter;

		Sheepdog dog = Add<Sheepdog>(null, 0, 0);
		Trigger<CircleCollider2D>(dog).radius = 2.0f;
		dog.gameObject.AddComponent<SpriteRenderer>().sprite = Art(1, 1);
		dog.Force = 10.0f;

		SheepSoundController sheepSound = Add<SheepSoundController>(null, 0, 0);
		sheepSound.gameObject.AddComponent<AudioSource>();
		AudioSource lostSound = Add<AudioSource>(null, 0, 0);
		Watcher = Add<BoidWatcher>(null, 0, 0, -5);
		Watcher.boidController = flock.transform;
		EveryplayButtons = Add<EveryplayController>(null, 0, 0);

		Game = Add<GameController>(null, 0, 0);
		Game.AdsController = ads;
		Game.SideScroller = scroller;
		Game.StartPanel = startPanel;
		Game.EndPanel = endPanel;
		Game.AdPanel = adPanel;
		Game.AdPanelCountdownText = countdown;
		Game.LevelBounds = bounds;
		Game.GroundGenerator = ground;
		Game.Timer = timer;
		Game.Sheepdog = dog;
		Game.BoidController = flock;
		Game.SheepSoundController = sheepSound;
		Game.LostSoundSource = lostSound;

		// SocialController.Start reads GameController to subscribe to GameOver, so the field is
		// set here before any frame runs.
		Social = Add<SocialController>(null, 0, 0);
		Social.GameController = Game;
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent.
	/// </summary>
	static GameObject Make(Transform parent, float x, float y, float z = 0) {
		GameObject gameObject = new GameObject();
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y, z);
		return gameObject;
	}

	static T Add<T>(Transform parent, float x, float y, float z = 0) where T : Component, new() {
		return Make(parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// The collider's size stays zero until the caller sets it.
	/// </summary>
	static T Trigger<T>(Component on) where T : Collider2D, new() {
		T trigger = on.gameObject.AddComponent<T>();
		trigger.isTrigger = true;
		return trigger;
	}

	// Missing art: blank sprites of a size.
	static Sprite Art(float width, float height) {
		return new Sprite { size = new Vector2(width, height) };
	}

	static Ground GroundPrefab() {
		Ground ground = Add<Ground>(null, 0, 0);
		ground.BackgroundSpriteRenderer = ground.gameObject.AddComponent<SpriteRenderer>();
		ground.BackgroundSpriteRenderer.sprite = Art(20, 10);
		Tree tree = Add<Tree>(ground.transform, 0, -3);
		tree.gameObject.AddComponent<SpriteRenderer>();
		tree.Sprites = new[] { Art(2, 3), Art(3, 4) };
		Host.Prefab(ground.gameObject);
		return ground;
	}

	// A flock member's prefab: body, collider, steering, and an image and a sound bubble.
	static GameObject Member(out SpriteRenderer image, out SpriteRenderer bubble) {
		GameObject member = Make(null, 0, 0);
		member.AddComponent<Rigidbody2D>();
		// The member's own collider is not a trigger, so members never raise trigger messages with
		// one another. They raise them only with trigger colliders such as the bounds, shelter,
		// dog and flock boxes.
		member.AddComponent<CircleCollider2D>().radius = 0.25f;
		member.AddComponent<BoidFlocking>();
		image = Add<SpriteRenderer>(member.transform, 0, 0);
		image.sprite = Art(0.5f, 0.5f);
		bubble = Add<SpriteRenderer>(member.transform, 0.3f, 0.3f);
		bubble.sprite = Art(0.3f, 0.3f);
		return Host.Prefab(member);
	}

	static BoidController Flock(float x, float y, float size, GameObject prefab, LevelBounds bounds) {
		BoidController flock = Add<BoidController>(null, x, y);
		// A square trigger box with sides of length size, centred on the flock's position.
		Trigger<BoxCollider2D>(flock).size = new Vector2(size, size);
		flock.Prefab = prefab;
		flock.LevelBounds = bounds;
		return flock;
	}
}
