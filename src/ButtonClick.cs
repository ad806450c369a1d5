/*
 * Runs a two-image push button by raycasting the mouse against its Normal and Pressed children
 * each frame. A press that starts on the button sets Pressed, dragging off sets Leave, and
 * dragging back on sets Pressed again. Releasing while Pressed and over the button sends
 * OnButtonClick with msgData to the components of this GameObject and plays soundBtn. Releasing
 * after Leave sends nothing. GetState and SetState let other scripts read or force the state.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {
	public Camera cam;
	public GameObject normal;
	public GameObject pressed;
	public int msgData;

	/// <summary>
	/// When true, the button freezes while com_public reports a pause; false keeps it working
	/// during the pause.
	/// </summary>
	public bool isPause = true;
	public AudioSource soundBtn;

	public enum ButtonState {
		Normal = 0,
		Pressed = 1,
		Leave = 2,	
	};

	private ButtonState buttonState;
	private bool enable = true;
	
	// Use this for initialization
	void Start () {
		if (cam == null) {
			cam = Camera.mainCamera;
		}
		if (normal == null) {
			normal = transform.FindChild("Normal").gameObject;
		}
		if (pressed == null) {
			pressed = transform.FindChild("Pressed").gameObject;
		}
		if (normal.GetComponent<BoxCollider>() == null) {
			normal.AddComponent<BoxCollider>();
		}
		if (pressed.GetComponent<BoxCollider>() == null) {
			pressed.AddComponent<BoxCollider>();
		}
		normal.SetActive(true);
		pressed.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if (isPause && com_public.IsPause()) {
			return;
		}

		// The display follows the state before the input checks, so a disabled button still shows
		// its state. It also means each raycast below tests the child that this step just made
		// active.
		if (buttonState != ButtonState.Pressed) {
			normal.SetActive(true);
			pressed.SetActive(false);
		}
		else{
			normal.SetActive(false);
			pressed.SetActive(true);
		}
		
		if (!enable) {
			return;
		}
		// Input is ignored while the click sound plays and whenever more than one finger touches.
		if (soundBtn != null && soundBtn.isPlaying) {
			return;	
		}
		if (Input.touchCount > 1) {
			return;
		}
		// type codes: 1 is a press, 2 a release while Pressed, 3 a hold while Pressed, 4 a hold
		// after Leave; 0 leaves nothing to test.
		int type = 0;
		Ray ray = new Ray();
		if (Input.GetMouseButtonDown(0)) {
			ray = cam.ScreenPointToRay(Input.mousePosition);	
			type = 1;
		}
		else if (Input.GetMouseButtonUp(0)) {
			if (buttonState == ButtonState.Pressed) {
				ray = cam.ScreenPointToRay(Input.mousePosition);
				type = 2;
			}
			else if (buttonState == ButtonState.Leave) {
				buttonState = ButtonState.Normal;
			}
		}
		else if(Input.GetMouseButton(0)){
			if (buttonState == ButtonState.Pressed) {
				ray = cam.ScreenPointToRay(Input.mousePosition);
				type = 3;
			}
			else if (buttonState == ButtonState.Leave) {
				ray = cam.ScreenPointToRay(Input.mousePosition);
				type = 4;
			}
		}

		RaycastHit hit;
		switch (type) {
		case 1:
			if (normal.collider.Raycast(ray, out hit, 1000f)) {
				buttonState = ButtonState.Pressed;
			}
			break;

		case 2:
			buttonState = ButtonState.Normal;
			if (pressed.collider.Raycast(ray, out hit, 1000f)) {
				SendMessage("OnButtonClick",msgData);
				if(soundBtn != null){
					soundBtn.Play();
				}
			}
			break;

		case 3:
			if (!pressed.collider.Raycast(ray, out hit, 1000f)) {
				buttonState = ButtonState.Leave;	
			}
			break;

		case 4:
			if (normal.collider.Raycast(ray, out hit, 1000f)) {
				buttonState = ButtonState.Pressed;
			}
			break;

		default:
			break;
		}
	}

	public void SetButtonEnable (bool flag) {
		enable = flag;	
	}

	public ButtonState GetState () {
		return buttonState;
	}

	public void SetState (ButtonState state) {
		buttonState = state;
	}
		
}
