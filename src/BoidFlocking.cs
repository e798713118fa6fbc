using UnityEngine;
using System.Collections;

/// <summary>
/// Steers one flock member at short random intervals toward its controller's flock centre, flock
/// velocity and chasee, with some randomness, keeping its speed between the controller's
/// MinVelocity and MaxVelocity.
/// </summary>
public class BoidFlocking : MonoBehaviour {

	private GameObject controller;
	private Rigidbody2D rigidbody2D;

	void Start () {
		rigidbody2D = GetComponent<Rigidbody2D>();
		StartCoroutine("Steer");
	}

	IEnumerator Steer () {
		while (true) {
			// The controller's values are read each time, so changing them takes effect.
			BoidController flock = controller.GetComponent<BoidController>();
			float time = Random.Range(0.1f, 0.3f);

			Vector2 center = flock.FlockCenter - (Vector2)transform.localPosition;
			Vector2 velocity = flock.FlockVelocity - rigidbody2D.velocity;
			Vector2 follow = flock.Chasee.transform.position - transform.position;
			Vector2 randomize = new Vector2(Random.value * 2 - 1, Random.value * 2 - 1).normalized;

			Vector2 v = rigidbody2D.velocity + (center + velocity + follow * flock.FollowVolition + randomize * flock.Randomness) * time;
			rigidbody2D.velocity = v.normalized * Mathf.Clamp(v.magnitude, flock.MinVelocity, flock.MaxVelocity);

			yield return new WaitForSeconds(time);
		}
	}

	public void SetController (GameObject theController) {
		controller = theController;
	}

	public GameObject Controller {
		get {
			return controller;
		}
	}
}
