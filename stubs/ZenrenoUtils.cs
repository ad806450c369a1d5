// Stand-in for the outside SDK's ZenrenoUtils: its quit is Application.Quit here.
using UnityEngine;

public static class ZenrenoUtils {
	public static void ZenrenoQuit () {
		Application.Quit();
	}
}
