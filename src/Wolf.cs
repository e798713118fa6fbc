using UnityEngine;

/// <summary>
/// Marks a flock member as a wolf: the level bounds and the sheepdog leave it alone.
/// </summary>
public class Wolf : MonoBehaviour {
}
