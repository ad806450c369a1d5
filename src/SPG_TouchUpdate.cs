using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's touch dispatcher: the touch that begins on a registered object goes to it until
/// released.
/// </summary>
public class SPG_TouchUpdate : MonoBehaviour {
	/// <summary>
	/// Instance id of the registered object under the touch; 0 for none.
	/// </summary>
	public static int HitID = 0;

	private static List<SPG_TouchMono> touchList = new List<SPG_TouchMono>();
	private SPG_TouchMono touched;

	/// <summary>
	/// Makes the current scene's dispatcher and drops the registrations of unloaded scenes.
	/// </summary>
	public static void InitStance () {
		touchList.RemoveAll(mono => !mono);
		new GameObject("SPG_TouchUpdate").AddComponent<SPG_TouchUpdate>();
	}

	public static void Register (SPG_TouchMono mono) {
		if (!touchList.Contains(mono)) {
			touchList.Add(mono);
		}
	}

	// Update is called once per frame
	void Update () {
		Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		SPG_TouchMono under = touchList.Find(mono => mono && mono.collider && mono.collider.Raycast(ray, out hit, 1000f));
		HitID = under ? under.gameObject.GetInstanceID() : 0;

		if (Input.GetMouseButtonDown(0)) {
			touched = under;
			if (touched) {
				touched.OnTouch(SPG_TouchState.KeyDown);
			}
		}
		else if (Input.GetMouseButton(0)) {
			if (touched) {
				touched.OnTouch(SPG_TouchState.KeyMove);
			}
		}
		else if (Input.GetMouseButtonUp(0)) {
			if (touched) {
				touched.OnTouch(SPG_TouchState.KeyUp);
			}
			touched = null;
		}
	}
}
