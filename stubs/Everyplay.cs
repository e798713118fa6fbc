// Stand-in for the Everyplay SDK: there is no recorder or sharing service here. It keeps whether it
// records and the current recording's metadata, and prints the views it would open.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Everyplay {
	public static readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();
	public static bool IsRecording { get; private set; }

	public static void StartRecording() {
		IsRecording = true;
		Metadata.Clear();
	}

	public static void StopRecording() { IsRecording = false; }
	public static void SetMetadata(string key, object value) { Metadata[key] = value; }
	public static void Show() { Debug.Log("[Everyplay] the recordings"); }

	public static void ShowSharingModal() {
		Debug.Log("[Everyplay] share the last recording: " + string.Join(", ", Metadata.Select(m => m.Key + " " + m.Value)));
	}
}
