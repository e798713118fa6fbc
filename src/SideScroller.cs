using UnityEngine;

/// <summary>
/// Moves this object right along x at Speed units per second. Reset snaps x back to 0 and keeps y
/// and z. It subscribes to LevelBounds.DidExitBounds for its lifetime.
/// </summary>
public class SideScroller : MonoBehaviour {

	public LevelBounds LevelBounds;

	public float Speed = 0.5f;
	
	private Transform thisTransform;

	void Awake () {
		LevelBounds.DidExitBounds += OnDidExitBounds;
	}

	void OnDestroy () {
		LevelBounds.DidExitBounds -= OnDidExitBounds;
	}

	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = thisTransform.position;
		pos.x += Speed * Time.deltaTime;
		thisTransform.position = pos;
	}

	public void Reset () {
		Vector3 pos = thisTransform.position;
		pos.x = 0;
		thisTransform.position = pos;
	}

	void OnDidExitBounds (LevelBounds source, BoidFlocking boid) {
	}
}
