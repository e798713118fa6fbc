using UnityEngine;

public static class DisplayMetricsUtil {

	/// <summary>
	/// Scales by the screen density against 160 dpi, so 10 stays 10 at 160 dpi.
	/// </summary>
	public static float PixelToDp (float px) {
		return px * 160.0f / Screen.dpi;
	}
}
