/*
 * Answers an OnButtonClick message by calling ZenrenoUtils.ZenrenoQuit.
 */
using UnityEngine;

public class OnButtonHome : MonoBehaviour {
	
	void OnButtonClick () {
		ZenrenoUtils.ZenrenoQuit();
	}
}
