using UnityEngine;
using System.Collections;

/// <summary>
/// Drives a sheep's visuals. The image rotates to face against its velocity, and a sound sprite
/// flashes for half a second at intervals that grow with the flock size.
/// </summary>
public class Sheep : MonoBehaviour {
	public SpriteRenderer Image;
	
	public SpriteRenderer SheepSoundRenderer;

	private BoidFlocking boid;
	private Rigidbody2D rigidbody2D;
	private Transform thisTransform;

	void Start () {
		thisTransform = transform;
		boid = GetComponent<BoidFlocking>();
		rigidbody2D = GetComponent<Rigidbody2D>();

		SheepSoundRenderer.enabled = false;
		StartCoroutine("SheepSoundToggle");
	}

	void Update() {
		Vector2 v = rigidbody2D.velocity;
		
		// Adding 180 degrees flips the heading: moving right (1,0) gives 180; when stopped,
		// Atan2(0,0) is 0, so also 180.
		float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg + 180.0f;
		Image.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}

	IEnumerator SheepSoundToggle() {
		while (true) {
			int boidCount = boid.Controller.GetComponent<BoidController>().FlockSize;
			// With 20 sheep, the wait is 2 seconds plus a random 0 to 5.
			yield return new WaitForSeconds((boidCount/10f)+Random.Range(0f, 5f));
			SheepSoundRenderer.enabled = true;
			yield return new WaitForSeconds(0.5f);
			SheepSoundRenderer.enabled = false;
		}
	}
}
