/*
 * Passes each OnButtonClick message, with its data, on to the OnMusicControl on the parent object.
 */
using UnityEngine;

public class OnControlButton : MonoBehaviour {
	private OnMusicControl ctrlScript;
	// Use this for initialization
	void Start () {
		ctrlScript	 = transform.parent.GetComponent<OnMusicControl>();
	}
	
	void OnButtonClick (int data) {
		ctrlScript.OnButtonClick(data);
	}
}
