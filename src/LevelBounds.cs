/*
 * Resizes a 2D trigger box each frame to the screen size plus a margin, and raises DidExitBounds
 * when a flocking object without a Wolf component leaves it.
 */
using UnityEngine;

public delegate void LevelBoundsDelegate(LevelBounds source, BoidFlocking boid);

[ExecuteInEditMode] 
public class LevelBounds : MonoBehaviour {
	public LevelBoundsDelegate DidExitBounds;
	private BoxCollider2D boxCollider;
	
	// Use this for initialization
	void Start ()
	{
		boxCollider = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Get resolution
		Vector2 v = new Vector2(Screen.width + DisplayMetricsUtil.PixelToDp(10), Screen.height + DisplayMetricsUtil.PixelToDp(10));

		// Scale to camera
		float cameraScale = Camera.main.orthographicSize / (Screen.height / 2.0f);
		// orthographicSize is half the view height in world units, so size 5 on a 1000-pixel-tall
		// screen scales by 0.01.
		v.x *= cameraScale;
		v.y *= cameraScale;
		
		boxCollider.size = v;
	}
	
	void OnTriggerExit2D(Collider2D other) {
		BoidFlocking boid = other.GetComponent<BoidFlocking>();
		Wolf wolf = other.GetComponent<Wolf>();
		// Wolves never count; with no listener, as after StopGame unsubscribes, nothing fires.
		if (boid != null && wolf == null && DidExitBounds != null) {
			DidExitBounds(this, boid);
		}
	}
}
