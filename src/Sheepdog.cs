using UnityEngine;

/// <summary>
/// While the left mouse button is held, the dog appears under the cursor and pushes every rigidbody
/// inside its circle away from itself, leaving wolves alone. Releasing the button hides the sprite.
/// </summary>
public class Sheepdog : MonoBehaviour {
	public Camera ScreenCamera;
	public float Force = 3.0f;

	private CircleCollider2D circleCollider2D;
	private Transform thisTransform;
	private SpriteRenderer spriteRenderer;

	void Start () {
		thisTransform = transform;
		circleCollider2D = GetComponent<CircleCollider2D>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.enabled = false;
		if (!ScreenCamera) {
			ScreenCamera = Camera.main;
		}
	}
	
	void Update () {
		if (Input.GetMouseButton(0)) {
			
			spriteRenderer.enabled = true;
			
			Vector2 mousePos = Input.mousePosition;
			// nearClipPlane supplies a depth in front of the camera for the screen-to-world
			// conversion.
			Vector3 p = ScreenCamera.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, ScreenCamera.nearClipPlane));
			thisTransform.position = p;
			
			Collider2D[] colliders = Physics2D.OverlapCircleAll(thisTransform.position, circleCollider2D.radius);
			foreach (Collider2D collider in colliders) {
				Rigidbody2D rb = collider.GetComponent<Rigidbody2D>();
				Wolf wolf = collider.GetComponent<Wolf>();
				if (rb != null && wolf == null) {
					// The push grows with distance: a body 2 units away with Force 3 gets a force
					// of magnitude 6, and a body at the dog's exact position gets none.
					Vector2 force = collider.transform.position - thisTransform.position;
					rb.AddForce(force * Force);
				}
			}
		} else {
			if (spriteRenderer.enabled) {
				spriteRenderer.enabled = false;
			}
		}
	}
}
