using UnityEngine;
using System.Collections;

/// <summary>
/// An endless coroutine spawns a cloud every 10 seconds at a random height and depth, and adds up
/// to one unit per second to its speed.
/// </summary>
public class CloudGenerator : MonoBehaviour {

	public Cloud Prefab;
	public Camera ScreenCamera;
	
	private int maxClouds = 3;

	void Start () {
		if (!ScreenCamera) {
			ScreenCamera = Camera.main;
		}
		StartCoroutine("SpawnCloud");
	}

	IEnumerator SpawnCloud () {
		while(true) {
			// An x of twice Screen.width is a full screen beyond the right edge; Cloud destroys
			// the cloud after it passes the left.
			Vector3 screenPosition = new Vector3(Screen.width*2, Random.Range(0f, Screen.height), 0.0f);
			Vector3 spawnPosition = ScreenCamera.ScreenToWorldPoint(screenPosition);
			spawnPosition.z = Random.Range(0f, 0.5f);
			
			Cloud cloudObj = Instantiate(Prefab);
			cloudObj.transform.parent = transform;
			cloudObj.transform.localPosition = spawnPosition;
 			cloudObj.SpeedBase += Random.Range(0f, 1f);
			yield return new WaitForSeconds(10.0f);
		}
	}
}
