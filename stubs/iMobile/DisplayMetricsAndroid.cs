// Stand-in for the Android DisplayMetrics plug-in: the device density is the stand-in Screen.dpi.
using UnityEngine;

public static class DisplayMetricsAndroid
{
	public static int DensityDPI {
		get { return (int)Screen.dpi; }
	}
}
