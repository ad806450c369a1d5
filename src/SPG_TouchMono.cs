/*
 * Subclasses call RegisterKey per wanted phase, which also signs them up with SPG_TouchUpdate, and
 * RegisterState to pick their mode; OnTouch turns com_public's pause flag into GamePause or
 * GameRun and calls the phase's handler only if the phase is registered and the mode matches or is
 * GameAll.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A script that SPG_TouchUpdate sends touches to: only the states it registered, and only in its
/// mode.
/// </summary>
public abstract class SPG_TouchMono : MonoBehaviour {
	private List<SPG_TouchState> keys = new List<SPG_TouchState>();
	/// <summary>
	/// GameNone never equals the current state, so nothing gets through until RegisterState sets a
	/// mode.
	/// </summary>
	private SPG_TouchMode mode = SPG_TouchMode.GameNone;

	public void RegisterKey (SPG_TouchState state) {
		keys.Add(state);
		SPG_TouchUpdate.Register(this);
	}

	public void RegisterState (SPG_TouchMode touchMode) {
		mode = touchMode;
	}

	public void OnTouch (SPG_TouchState state) {
		SPG_TouchMode now = com_public.IsPause() ? SPG_TouchMode.GamePause : SPG_TouchMode.GameRun;
		if (!keys.Contains(state) || (mode != now && mode != SPG_TouchMode.GameAll)) {
			return;
		}
		switch (state) {
		case SPG_TouchState.KeyDown:
			onTouchDown();
			break;
		case SPG_TouchState.KeyMove:
			onTouchMove();
			break;
		case SPG_TouchState.KeyUp:
			onTouchUp();
			break;
		}
	}

	public abstract void onTouchDown();

	public abstract void onTouchMove();

	public abstract void onTouchUp();
}
