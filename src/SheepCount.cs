using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many sheep are in the shelter. The Shelter's enter and exit events raise and lower the
/// count, and the text is redrawn every frame. Handlers are added in Awake and removed in
/// OnDestroy.
/// </summary>
public class SheepCount : MonoBehaviour {
	public Text View;
	public LevelBounds LevelBounds;
	public Shelter Shelter;

	private int totalSheepCount;

	void Awake() {
		LevelBounds.DidExitBounds += OnDidExitBounds;
		Shelter.DidEnterShelter += OnDidEnterShelter;
		Shelter.DidExitShelter += OnDidExitShelter;
	}

	void OnDestroy () {
		LevelBounds.DidExitBounds -= OnDidExitBounds;
		Shelter.DidEnterShelter -= OnDidEnterShelter;
		Shelter.DidExitShelter -= OnDidExitShelter;
	}

	void Start () {
		// "000" pads to three digits, so 7 shows as "007".
		View.text = totalSheepCount.ToString("000");
	}

	void Update () {
		View.text = totalSheepCount.ToString("000");
	}

	void OnDidEnterShelter (Shelter source) {
		totalSheepCount++;
	}

	void OnDidExitShelter (Shelter source) {
		totalSheepCount--;
	}

	void OnDidExitBounds (LevelBounds source, BoidFlocking boid) {
	}
}
