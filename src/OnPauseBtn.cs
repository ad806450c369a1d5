using UnityEngine;

public class OnPauseBtn : MonoBehaviour {
	private Manager manager;
	// Use this for initialization
	void Start () {
		manager = GameObject.FindWithTag("GameController").GetComponent<Manager>();
	}
	
	/// <summary>
	/// data: 0 restart, 1 back to the home screen.
	/// </summary>
	void OnButtonClick (int data) {
		switch (data) {
		case 0:
			manager.SendMessage("Restart");
			break;
		case 1:
			manager.SendMessage("BackFunc");
			break;
		}
	}
}
