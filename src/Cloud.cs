using UnityEngine;

/// <summary>
/// Background cloud with a random sprite. It drifts left at SpeedBase units per second and destroys
/// itself once it is a full screen width past the left edge.
/// </summary>
public class Cloud : MonoBehaviour {

	public Camera ScreenCamera;
	public Sprite[] Sprites;
	public float SpeedBase = 2.0f;

	private Transform thisTransform;
	private int boidsInTrigger;

	void Start() {
		if (!ScreenCamera) {
			ScreenCamera = Camera.main;
		}

		thisTransform = transform;

		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		// The integer Random.Range excludes its upper bound, so every sprite index is valid.
		int index = Random.Range(0, Sprites.Length);
		renderer.sprite = Sprites[index];
	}

	void Update () {
		Vector3 position = thisTransform.position;

		position.x -= SpeedBase * Time.deltaTime;
		thisTransform.position = position;

		Vector3 screenPosition = ScreenCamera.WorldToScreenPoint(position);

		if (screenPosition.x < -Screen.width) {
			Destroy(gameObject);
		}
	}
}
