using UnityEngine;

/// <summary>
/// The game's pause state, shared by every script; the pause view is the scene's "PauseView".
/// </summary>
public static class com_public {
	private static bool isPause = false;
	private static GameObject pauseView;

	public static bool IsPause () {
		return isPause;
	}

	/// <summary>
	/// Pauses: time stops and the pause view shows.
	/// </summary>
	public static void InitPauseView () {
		isPause = true;
		Time.timeScale = 0;
		if (pauseView) {
			pauseView.SetActive(true);
		}
	}

	public static void setTimeOne () {
		Time.timeScale = 1;
	}

	public static void setGameResume () {
		isPause = false;
	}

	/// <summary>
	/// Resets the pause for the current scene; its pause view, found while active, is hidden.
	/// </summary>
	public static void InitStancePause () {
		isPause = false;
		Time.timeScale = 1;
		pauseView = GameObject.Find("PauseView");
		if (pauseView) {
			pauseView.SetActive(false);
		}
	}
}
