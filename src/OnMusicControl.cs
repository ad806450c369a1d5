/*
 * Runs the piano's three modes: playing a song, recording key presses and replaying them.
 * Manager.state is the single mode flag, and the keys read it too. Update fades a song out on
 * pause, replays recorded keys, notices when a song ends, and raycasts taps against the Normal and
 * Pressed children of the music, play and record buttons. Every tapped mode switch goes through
 * ChangeState, which first undoes the old mode and then sets up the new one. Keys report presses
 * through OnPianoKey, which stores them while recording and spawns their sound.
 */
using UnityEngine;
using System.Collections;


public class OnMusicControl : MonoBehaviour {
	public GameObject pianoKeyboard;
	public GameObject buttonMusic;
	public GameObject disactiveMusic;
	public GameObject buttonPlay;
	public GameObject disactivePlay;
	public GameObject buttonRecording;
	public GameObject recording;//这个是当按下按钮时候进入录制状态的模型，由摄像机视角看不到
	
	GameObject musicNormal;
	GameObject musicPressed;
	GameObject playNormal;
	GameObject playPressed;
	GameObject recordNormal;
	GameObject recordPressed;

	public AudioSource buttonSound;	//按下按钮时候的声音
	public OnPinaoKey[] keyControl; //键盘按钮
	public AudioSource[] keySounds; //按键的声音
	public AudioSource[] songsAudio; //播放歌曲的声音
	public GameObject[] keySoundsPrefab; //瞬间产生的按键声音

	private bool hasPlayback = false; //判断有没有进行过录制
	private float lastKeyTime = 0f; //上一次按下按钮的时间
	
	/// <summary>
	/// Replay position: the index of the next entry to fire and the seconds waited since the
	/// previous one fired.
	/// </summary>
	private int playbackIdx = 0;
	private float playbackTime = 0;
	private int songIdx = 0;
	/// <summary>
	/// Holds PianoKeyDown entries in press order; it is cleared when a recording starts.
	/// </summary>
	ArrayList pianoKeyDownList;
	
	/// <summary>
	/// time is the gap in seconds from the previous press, or from the start of recording for the
	/// first press.
	/// </summary>
	class PianoKeyDown {
		public float time;
		public int key;
		public PianoKeyDown(float _time, int _key) {
			time = _time;
			key = _key;
		}
	}
	
	// Use this for initialization
	void Start () {
		pianoKeyDownList = new ArrayList();
		
		buttonMusic.SetActive(true);
		disactiveMusic.SetActive(false);
		buttonPlay.SetActive(false);
		disactivePlay.SetActive(true);
		buttonRecording.SetActive(true);
		recording.SetActive(false);
		
		musicNormal = buttonMusic.transform.FindChild("Normal").gameObject;
		musicPressed = buttonMusic.transform.FindChild("Pressed").gameObject;
		playNormal = buttonPlay.transform.FindChild("Normal").gameObject;
		playPressed = buttonPlay.transform.FindChild("Pressed").gameObject;
		recordNormal = buttonRecording.transform.FindChild("Normal").gameObject;
		recordPressed = buttonRecording.transform.FindChild("Pressed").gameObject;
		
		musicNormal.SetActive(true);
		musicPressed.SetActive(false);	
		playNormal.SetActive(true);
		playPressed.SetActive(false);	
		recordNormal.SetActive(true);
		recordPressed.SetActive(false);
	}
	
	bool isPausing = false;
	bool isResuming = false;
	/// <summary>
	/// isPausing marks a song that the pause is fading out; realTime is when that fade began.
	/// </summary>
	float realTime;
	
	// Update is called once per frame
	void Update () {
		if (com_public.IsPause()) {
			if (Manager.state == Manager.RunningState.MusicPlaying) {
				// The fade uses realtimeSinceStartup, which runs whatever Time.timeScale is.
				// Volume drops by 5 per second, e.g. 0.5 after 0.1 s, and at 0.2 s the song is
				// paused.
				if (songsAudio[songIdx].isPlaying && !isPausing) {
					isPausing = true;
					realTime = Time.realtimeSinceStartup;
				}
				if (isPausing) {
					if (Time.realtimeSinceStartup - realTime < 0.2f) {
						songsAudio[songIdx].volume = 1 - 5 * (Time.realtimeSinceStartup - realTime);
					}else{
						songsAudio[songIdx].Pause();
					}
				}
			}
			return;
		}

		
		if (Manager.state == Manager.RunningState.MusicPlaying){
			// On resume a song that the pause paused goes on from where it stopped and fades back
			// in at 5 per second, reaching full volume in about 0.2 s.
			if(isPausing && !songsAudio[songIdx].isPlaying){
				songsAudio[songIdx].Play();
			}
			isPausing = false;
			if (songsAudio[songIdx].volume < 1) {
				songsAudio[songIdx].volume += Time.deltaTime * 5;
				songsAudio[songIdx].volume = Mathf.Clamp(songsAudio[songIdx].volume,0,1);
			}
		}
		// Each entry waits its own gap because playbackTime restarts at 0 after a key fires. E.g.
		// presses at 0.5 s and 1.2 s after recording began are stored as 0.5 and 0.7 and replay
		// with the same spacing.
		if (Manager.state == Manager.RunningState.RebackPlaying) {
			float time = ((PianoKeyDown)pianoKeyDownList[playbackIdx]).time;
			playbackTime += Time.deltaTime;
			if (playbackTime >= time) {
				int key = ((PianoKeyDown)pianoKeyDownList[playbackIdx]).key;
				keyControl[key].SetButtonClick();
				keySounds[key].Play();
				playbackTime = 0;
				playbackIdx += 1;
				// After the last entry the mode returns to Normal directly, not through
				// ChangeState, so no button sound plays.
				if (playbackIdx >= pianoKeyDownList.Count) {
					Manager.state = Manager.RunningState.Normal;
					playbackIdx = 0;
					playbackTime = 0;
					playNormal.SetActive(true);
					playPressed.SetActive(false);
				}
			}
		}
		// A song that finished on its own returns to Normal; the Play call above resumes only a
		// song that the pause paused.
		if(Manager.state == Manager.RunningState.MusicPlaying && !songsAudio[songIdx].isPlaying) {
			Manager.state = Manager.RunningState.Normal;
			musicNormal.SetActive(true);
			musicPressed.SetActive(false);	

		}
		
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Pressed children are tested first, so a tap on the button of the running mode stops
			// it through ChangeState(Normal). Only otherwise does a Normal child start its mode.
			if (musicPressed.collider.Raycast(ray, out hit, 1000f) 
				|| playPressed.collider.Raycast(ray, out hit, 1000f) 
				|| recordPressed.collider.Raycast(ray, out hit, 1000f)) {
				ChangeState(Manager.RunningState.Normal);	
			}
			else{
				if (musicNormal.collider.Raycast(ray, out hit, 1000f)) {
					ChangeState(Manager.RunningState.MusicPlaying);
				} else if (playNormal.collider.Raycast(ray, out hit, 1000f)){
					ChangeState(Manager.RunningState.RebackPlaying);
				} else if (recordNormal.collider.Raycast(ray, out hit, 1000f)) {
					ChangeState(Manager.RunningState.Recording);
				}
			}
		}
	}
	/// <summary>
	/// Plays the button sound, leaves the current mode, then enters s. Entering Normal needs no
	/// setup, so a switch to Normal only tears down.
	/// </summary>
	void ChangeState(Manager.RunningState s){
		if(buttonSound != null){
			buttonSound.Play();
		}
		switch(Manager.state){
		case Manager.RunningState.MusicPlaying:
			if (songsAudio[songIdx].isPlaying) {
				songsAudio[songIdx].Stop();
			}
			musicNormal.SetActive(true);
			musicPressed.SetActive(false);	
			break;
		case Manager.RunningState.RebackPlaying:			
			playbackIdx = 0;
			playbackTime = 0;
			playNormal.SetActive(true);
			playPressed.SetActive(false);	
			break;
		// Ending a recording shows the play button only if at least one key was stored, and turns
		// the music button back on.
		case Manager.RunningState.Recording:				
			if (pianoKeyDownList.Count > 0) {
				hasPlayback = true;
			} else {
				hasPlayback = false;	
			}
			if (hasPlayback) {
				buttonPlay.SetActive(true);
				playNormal.SetActive(true);
				playPressed.SetActive(false);	
				disactivePlay.SetActive(false);
			}
			recordNormal.SetActive(true);
			recordPressed.SetActive(false);	
			
			buttonMusic.SetActive(true);
			disactiveMusic.SetActive(false);
			break;
		}
		Manager.state = s;
		switch (Manager.state) {
		case Manager.RunningState.MusicPlaying:
			// A musicIdx of -1 picks a song at random; Random.Range with ints excludes the upper
			// bound, so songIdx is 0 to 14.
			if(SongPanelCtrl.musicIdx == -1){
				songIdx = Random.Range(0,15);
			}else{
				songIdx = SongPanelCtrl.musicIdx;
			}
			songsAudio[songIdx].Play();
			
			musicNormal.SetActive(false);
			musicPressed.SetActive(true);	
			break;
		case Manager.RunningState.RebackPlaying:					
			playNormal.SetActive(false);
			playPressed.SetActive(true);	
			break;
		// Starting a recording clears the old one and blocks music and replay until it ends.
		case Manager.RunningState.Recording:
			lastKeyTime = Time.time;
			hasPlayback = false;
			pianoKeyDownList.Clear();
			
			recordNormal.SetActive(false);
			recordPressed.SetActive(true);	
			
			buttonMusic.SetActive(false);
			disactiveMusic.SetActive(true);
			
			hasPlayback = false;
			buttonPlay.SetActive(false);
			playNormal.SetActive(true);
			playPressed.SetActive(false);	
			disactivePlay.SetActive(true);
			break;
		}
	}
	
	public void OnButtonClick (int data) {
	}
	
	/// <summary>
	/// The gap since the previous press is stored only while recording; the sound prefab is spawned
	/// in every mode.
	/// </summary>
	public void OnPianoKey(int key) {
		if (Manager.state == Manager.RunningState.Recording) {
			pianoKeyDownList.Add(new PianoKeyDown(Time.time - lastKeyTime, key));
			lastKeyTime = Time.time;
		}
		GameObject.Instantiate(keySoundsPrefab[key]);
	}
	/// <summary>
	/// Switches to song idx, stopping the current song first; Manager.state does not change.
	/// </summary>
	public void PlayMusic(int idx){
		if(songIdx != -1 && songsAudio[songIdx].isPlaying){
			songsAudio[songIdx].Stop();
		}
		songIdx = idx;
		songsAudio[songIdx].Play();
	}
}
