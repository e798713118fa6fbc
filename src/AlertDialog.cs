/*
 * Modal message box reached through the static Instance: showing it hides the visible panel from
 * hidePanels, and closing it brings that panel back. Start deactivates the dialog, so it must
 * start active in the scene or Instance stays null.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialog : MonoBehaviour {

	public CanvasRenderer[] hidePanels;
	public Text titleLabel;
	public Text copytextLabel;

	CanvasRenderer previousVisiblePanel;

	static AlertDialog instance;
	
	public static AlertDialog Instance {
		get {
			return instance;
		}
	}

	void Start () {
		if (instance == null) {
			instance = this;
		}
		gameObject.SetActive(false);
	}

	public void ShowDialog(string title, string message) {
		previousVisiblePanel = null;
		// If several panels are active, only the last one in the array is remembered and hidden.
		foreach (CanvasRenderer panel in hidePanels) {
			Debug.Log(panel.gameObject.activeSelf);
			if (panel.gameObject.activeSelf) {
				previousVisiblePanel = panel;
			}
		}
		titleLabel.text = title;
		copytextLabel.text = message;
		if (previousVisiblePanel != null) {
			previousVisiblePanel.gameObject.SetActive(false);
		}
		gameObject.SetActive(true);
	}

	public void Close () {
		gameObject.SetActive(false);
		if (previousVisiblePanel != null) {
			previousVisiblePanel.gameObject.SetActive(true);
		}
	}
}
