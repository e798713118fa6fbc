using UnityEngine;

public delegate void ShelterDelegate(Shelter source);

/// <summary>
/// Trigger zone that counts boids inside it and raises DidEnterShelter or DidExitShelter after each
/// change; colliders without BoidFlocking are ignored. Both events are null-checked, so listeners
/// are optional.
/// </summary>
public class Shelter : MonoBehaviour {
	public ShelterDelegate DidEnterShelter;
	public ShelterDelegate DidExitShelter;

	public int SheepCount;

	void OnTriggerEnter2D (Collider2D other) {
		BoidFlocking boid = other.GetComponent<BoidFlocking>();
		if (boid != null) {
			SheepCount++;
			if (DidEnterShelter != null) {
				DidEnterShelter(this);
			}
		}
	}

	void OnTriggerExit2D (Collider2D other) {
		BoidFlocking boid = other.GetComponent<BoidFlocking>();
		if (boid != null) {
			SheepCount--;
			if (DidExitShelter != null) {
				DidExitShelter(this);
			}
		}
	}
}
