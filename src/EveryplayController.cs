using UnityEngine;

/// <summary>
/// Thin wrappers, callable from UI, that open Everyplay's main view or its sharing modal.
/// </summary>
public class EveryplayController : MonoBehaviour {

	public void Show () {
		Everyplay.Show();
	}

	public void ShowSharingModal () {
		Everyplay.ShowSharingModal();
	}
}
