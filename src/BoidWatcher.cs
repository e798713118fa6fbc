using UnityEngine;

/// <summary>
/// Turns to face the flock's center each frame, converting FlockCenter from controller-local to
/// world space.
/// </summary>
public class BoidWatcher : MonoBehaviour {
	
	public Transform boidController;

	void LateUpdate () {
		if(boidController) {
			Vector3 target = boidController.GetComponent<BoidController>().FlockCenter;
			transform.LookAt( target + boidController.transform.position );
		}
	}
}
