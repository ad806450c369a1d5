/*
 * Keeps the running mode that the music and key scripts share in the static state. It also sets up
 * input and pause at scene start, and toggles the pause with Escape.
 */
using UnityEngine;


public class Manager : MonoBehaviour
{
	//需要手动拖起始动画
	public GameObject beginning; 

	public enum RunningState {
		Normal = 0,
		Recording = 1,
		MusicPlaying = 2,
		RebackPlaying = 3,
	}
	public static RunningState state = RunningState.Normal;
	
	// Use this for initialization
	void Start () {
		// state is static and outlives a level load, so each scene start puts it back to Normal.
		state = RunningState.Normal;
		Application.targetFrameRate = -1;
		Input.multiTouchEnabled = false;	

		SPG_Input.InitSPG_Input();
		SPG_TouchUpdate.InitStance();
		
		com_public.InitStancePause();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (!com_public.IsPause()) {			
				com_public.InitPauseView();
				return;
			} else {
				com_public.setTimeOne();
				com_public.setGameResume();
				com_public.InitStancePause();
			}
		}	
	}
	void Restart(){
	    Application.LoadLevel(1);
	}
	
	void BackFunc(){
	    Application.LoadLevel(0);
	}
}
