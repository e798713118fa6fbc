using UnityEngine;

/// <summary>
/// Gives each tree a random sprite, a random whole-degree rotation from 0 to 359, and a depth
/// between -6 and -5.
/// </summary>
public class Tree : MonoBehaviour {

	public Sprite[] Sprites;
	
	void Start () {
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		int index = Random.Range(0, Sprites.Length);
		renderer.sprite = Sprites[index];
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, Random.Range(0, 360));

		Vector3 localPosition = transform.localPosition;
		localPosition.z = Random.Range(-5f, -6f);
		transform.localPosition = localPosition;
	}
}
