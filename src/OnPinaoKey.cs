/*
 * Drives one piano key from either a keyboard key or the mouse, and shows its state by switching
 * the renderers of its Normal and Pressed children. A press in Normal state reports buttonIdx to
 * the OnMusicControl found by the MusicContrl tag and sets Pressed; releases return it to Normal.
 * During song play and replay the key ignores input but still shows its state, so SetButtonClick
 * can flash it for 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class OnPinaoKey : MonoBehaviour {
	private OnMusicControl musicCtrl;
	GameObject normal;
	GameObject pressed;

	public enum ButtonState {
		Normal = 0,
		Pressed = 1,	
	}
	public int buttonIdx;
	private bool enable = true;
	private ButtonState buttonState;
	
	// Use this for initialization
	void Start () {
		musicCtrl = GameObject.FindWithTag("MusicContrl").GetComponent<OnMusicControl>();
		normal = transform.FindChild("Normal").gameObject;
		pressed = transform.FindChild("Pressed").gameObject;
		// Both children stay active and only their renderers switch; the touch test always uses
		// normal's collider, pressed or not.
		normal.SetActive(true);
		pressed.SetActive(true);
		normal.renderer.enabled = true;
		pressed.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (com_public.IsPause()) {
			return;
		}
		if (buttonState == ButtonState.Normal) {
			normal.renderer.enabled = true;
			pressed.renderer.enabled = false;
		}
		else {
			normal.renderer.enabled = false;
			pressed.renderer.enabled = true;
		}
		if (Manager.state == Manager.RunningState.MusicPlaying || Manager.state == Manager.RunningState.RebackPlaying) {
			return;
		}
		
		if (!enable) {
			return;
		}
		
		if (Input.touchCount > 1) {
			return;
		}
		
		// keepPressed holds the key down against mouse releases. hitpressed holds it down against
		// a keyboard release while the mouse is still on it.
		bool keepPressed = false;
		bool keyUp = false;
		bool hitpressed = false;
		
		// buttonIdx 0 maps to the A key, 1 to B, and so on.
		if(buttonState == ButtonState.Normal && SPG_Input.GetKeyDown(KeyCode.A + buttonIdx)){
			OnButtonClick(buttonIdx);
		}else if(buttonState == ButtonState.Pressed && SPG_Input.GetKeyUp(KeyCode.A + buttonIdx)){
			keyUp = true;				
		}else if(SPG_Input.GetKey(KeyCode.A + buttonIdx)){
			keepPressed = true;	
		}
		
		if (Input.GetMouseButtonUp(0)) {
			if (buttonState == ButtonState.Pressed && !keepPressed) {
				OnButtonRelease();
			}
		}
		else if(Input.GetMouseButton(0)){
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (normal.collider.Raycast(ray, out hit, 1000f)) {
				if (buttonState == ButtonState.Normal) {
					OnButtonClick(buttonIdx);	
				}
				hitpressed = true;
			}
			else if (buttonState == ButtonState.Pressed && !keepPressed) {
				OnButtonRelease();
			}
		}
		if(keyUp && !hitpressed){
			OnButtonRelease();
		}
	}
	
	void OnButtonClick(int data) {
		musicCtrl.OnPianoKey(data);
		buttonState = ButtonState.Pressed;
	}
	
	void OnButtonRelease() {
		buttonState = ButtonState.Normal;
	}
	
	public void SetState (ButtonState state) {
		buttonState = state;
	}
	
	public void SetButtonClick() {
		StartCoroutine(ButtonClickThread());
	}
	
	IEnumerator ButtonClickThread() {
		buttonState = ButtonState.Pressed;
		yield return new WaitForSeconds(0.1f);
		buttonState = ButtonState.Normal;
	}
	
	void OnSetButtonEnable(bool flag) {
		enable = flag;	
	}
}
