using UnityEngine;

/// <summary>
/// Builds an endless strip by cycling through Prefabs in order: each piece, as it nears the screen,
/// asks through WillExitBounds for the next one, which is placed just to its right.
/// </summary>
public class GroundGenerator : MonoBehaviour {
	public Ground[] Prefabs;
	public Camera ScreenCamera;

	private int prefabIndex;

	void Start () {
		if (!ScreenCamera) {
			ScreenCamera = Camera.main;
		}
		SpawnGround(Vector3.zero);
	}

	void SpawnGround (Vector3 spawnPosition) {
		Ground groundPrefab = Prefabs[prefabIndex % Prefabs.Length];
		Ground groundObj = Instantiate(groundPrefab);
		
		groundObj.transform.parent = transform;
		groundObj.transform.localPosition = spawnPosition;

		prefabIndex++;

		groundObj.WillExitBounds += OnWillExitBounds;
	}

	void OnWillExitBounds (Ground source) {
		Ground groundPrefab = Prefabs[prefabIndex % Prefabs.Length];
		Vector3 spawnPosition = Vector3.zero;
		// New center = source's right edge plus half the next background's width; with an edge at
		// 20 and a width of 10, the next piece sits at x 25.
		spawnPosition.x = source.BackgroundSpriteRenderer.bounds.max.x + groundPrefab.BackgroundSpriteRenderer.bounds.size.x * 0.5f;

		SpawnGround(spawnPosition);
	}
	
	public void Reset () {
		foreach (Transform child in transform) {
			Destroy(child.gameObject);
		}
		// Index 0 again, so the cycle restarts with the first prefab.
		prefabIndex = 0;
		SpawnGround(Vector3.zero);
	}
}
