using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a flock of boid prefabs as children. Every frame it averages their positions and
/// velocities into FlockCenter and FlockVelocity, and when DynamicChasee is set it moves Chasee to
/// the flock's mean world position. Boids that leave LevelBounds are destroyed, and FlockSize
/// shrinks to the surviving count. Reset restores the starting size, randomness and chasee
/// position, then respawns the flock.
/// </summary>
public class BoidController : MonoBehaviour {

	public GameObject Prefab;
	public GameObject Chasee;
	public LevelBounds LevelBounds;

	public Vector2 FlockCenter;
	public Vector2 FlockVelocity;
	public float MinVelocity = 5.0f;
	public float MaxVelocity = 20.0f;
	public int FlockSize = 20;
	public bool DynamicChasee = true;
	public float FollowVolition = 2.0f;

	[SerializeField]
	private float randomness = 1.0f;

	private List<GameObject> boids;

	private int initialFlockSize;
	private float initialRandomness;
	private Vector2 initialChaseePosition;
	private float chaseeNormalizer;
	private bool wasReset;
	
	void Awake () {
		LevelBounds.DidExitBounds += OnDidExitBounds;

		initialRandomness = randomness;
		initialFlockSize = FlockSize;
		initialChaseePosition = Chasee.transform.localPosition;
	}

	void OnDestroy () {
		LevelBounds.DidExitBounds -= OnDidExitBounds;
	}

	// Use this for initialization
	void Start () {
		Create();
	}
	
	private void Create() {
		boids = new List<GameObject>(FlockSize);
		for(int i = 0; i < FlockSize; ++i) {
			// Picks a random point in the collider's bounding box, centered on zero: with a width
			// of 10, x lands between -5 and 5.
			Vector2 pos = new Vector2(Random.value * GetComponent<Collider2D>().bounds.size.x, Random.value * GetComponent<Collider2D>().bounds.size.y) - (Vector2)GetComponent<Collider2D>().bounds.extents;
			
			GameObject boid = Instantiate(Prefab, transform.position, transform.rotation);
			
			boid.transform.parent = transform;
			
			boid.transform.localPosition = pos;
			boid.GetComponent<BoidFlocking>().SetController(gameObject);
			
			boids.Add (boid);
		}
	}

	// Update is called once per frame
	void Update () {
		if (boids.Count == 0) {
			return;
		}
		
		Vector2 flockTempCenter = Vector2.zero;
		Vector2 flockTempVelocity = Vector2.zero;
		Vector2 chaseePosition = Vector2.zero;
		foreach (GameObject obj in boids) {
			if (DynamicChasee) {
				chaseePosition += (Vector2)obj.transform.position;
			}
			// Local positions are summed, so FlockCenter is relative to this object; BoidWatcher
			// adds this transform's position back.
			flockTempCenter += (Vector2)obj.transform.localPosition;
			flockTempVelocity += obj.GetComponent<Rigidbody2D>().velocity;
		}

		
		if (DynamicChasee) {
			chaseePosition /= this.boids.Count;
			// Right after Reset, the chasee is placed 5 units further along x for one frame.
			if (wasReset) {
				wasReset = false;
				chaseePosition.x += 5;
			}
			Chasee.transform.position = chaseePosition;
		}
		// Divides by FlockSize, which DestroyBoid keeps equal to the list count.
		FlockCenter = flockTempCenter / FlockSize;
		FlockVelocity = flockTempVelocity / FlockSize;
	}

	public void DestroyBoid(BoidFlocking boid) {
		boids.Remove(boid.gameObject);
		Destroy(boid.gameObject);
		FlockSize = boids.Count;
		Debug.Log("Sheep lost");
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, and Create replaces the list, so the old boids
	/// drop out of the averages.
	/// </summary>
	public void Reset() {
		wasReset = true;
		FlockSize = initialFlockSize;
		ResetRandomness();
		Chasee.transform.localPosition = initialChaseePosition;
		chaseeNormalizer = 0.0f;
		foreach (GameObject item in boids) {
			Destroy(item);
		}
		Create();
	}

	public void ResetRandomness() {
		randomness = initialRandomness;
	}
	
	void OnDidExitBounds (LevelBounds source, BoidFlocking boid) {
		DestroyBoid(boid);
	}

	public float Randomness {
		get {
			return randomness;
		}
		set {
			// Every boid gets SetController again before the new value is stored.
			foreach (GameObject boid in boids) {
				boid.GetComponent<BoidFlocking>().SetController(gameObject);
			}
			randomness = value;
		}
	}
}
