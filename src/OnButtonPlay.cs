using UnityEngine;

public class OnButtonPlay : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Reached through SendMessage from ButtonClick; loads the scene at build index 1.
	/// </summary>
	void OnButtonClick () {
		Application.LoadLevel(1);
	}
}
