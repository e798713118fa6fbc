using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts seconds while running and shows the whole seconds in View.
/// </summary>
public class Timer : MonoBehaviour {
	public Text View;

	private float time;
	private bool running;

	void Update () {
		if (running) {
			time += UnityEngine.Time.deltaTime;
			ShowTime();
		}
	}

	public void ResetTimer () {
		time = 0.0f;
		ShowTime();
	}

	public void StartTimer () {
		running = true;
	}

	public void StopTimer () {
		running = false;
	}

	void ShowTime () {
		View.text = ((int)time).ToString();
	}

	public float Time {
		get {
			return time;
		}
	}
}
