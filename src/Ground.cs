using UnityEngine;

public delegate void GroundDelegate(Ground source);

/// <summary>
/// Scrolling ground piece. It raises WillExitBounds once, when its background's right edge comes
/// within 1.5 screen widths of the left edge, so the next piece can spawn. It destroys itself once
/// that edge is a full screen width past the left.
/// </summary>
public class Ground : MonoBehaviour {
	public GroundDelegate WillExitBounds;
	public SpriteRenderer BackgroundSpriteRenderer;
	public Camera ScreenCamera;
	private bool needsWatching = true;

	void Start () {
		if (!ScreenCamera) {
			ScreenCamera = Camera.main;
		}
	}

	void Update () {
		Vector3 bgScreenPosition = ScreenCamera.WorldToScreenPoint(BackgroundSpriteRenderer.bounds.max);
		if (needsWatching && bgScreenPosition.x < Screen.width*1.5f) {
			needsWatching = false;
			WillExitBounds(this);
		}
		if (bgScreenPosition.x < -Screen.width) {
			Destroy(gameObject);
		}
	}
}
