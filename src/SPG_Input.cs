using UnityEngine;

/// <summary>
/// The keyboard as the game reads it, answered from Input.
/// </summary>
public static class SPG_Input {
	public static void InitSPG_Input () {
	}

	public static bool GetKeyDown (KeyCode key) {
		return Input.GetKeyDown(key);
	}

	public static bool GetKeyUp (KeyCode key) {
		return Input.GetKeyUp(key);
	}

	public static bool GetKey (KeyCode key) {
		return Input.GetKey(key);
	}
}
