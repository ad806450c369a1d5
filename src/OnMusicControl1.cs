/*
 * Runs the piano's song, recording and replay modes from OnButtonClick codes. Code 0 starts a song
 * and 1 starts a replay. Code 2 starts recording from Normal, or stops a running song or replay.
 * Its own flags isRecording and isPlayingBack steer recording and replay, while Manager.state is
 * kept in step for the keys. Each mode swaps whole button objects with their disactive
 * counterparts, and replay tells the keyboard to ignore input until it ends.
 */
using UnityEngine;
using System.Collections;


public class OnMusicControl1 : MonoBehaviour {
	public GameObject pianoKeyboard;
	public GameObject buttonMusic;
	public GameObject disactiveMusic;
	public GameObject buttonPlay;
	public GameObject disactivePlay;
	public GameObject buttonRecording;
	public GameObject recording;//这个是当按下按钮时候进入录制状态的模型，由摄像机视角看不到

	public AudioSource buttonSound;	//按下按钮时候的声音
	public OnPinaoKey[] keyControl; //键盘按钮
	public AudioSource[] keySounds; //按键的声音
	public AudioSource[] songsAudio; //播放歌曲的声音
	public GameObject[] keySoundsPrefab; //瞬间产生的按键声音

	private bool hasPlayback = false; //判断有没有进行过录制
	private float lastKeyTime = 0f; //上一次按下按钮的时间
	private bool isRecording = false; //判断是否处于按键录制状态
	private bool isPlayingBack = false; //判断是否处于按键的回放状态
	private int playbackIdx = 0; //回放的索引
	private float playbackTime = 0;//回放的时间
	private int songIdx = 0; //选择播放的歌曲
	ArrayList pianoKeyDownList;
	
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
	}
	
	bool isPausing = false;
	
	// Update is called once per frame
	void Update () {
		if (com_public.IsPause()) {
			// Here the song is paused at once, with no volume fade.
			if (Manager.state == Manager.RunningState.MusicPlaying && songsAudio[songIdx].isPlaying) {
				songsAudio[songIdx].Pause();	
				isPausing = true;
			}
			return;
		}

		// On resume only a song that the pause paused goes on; one that ended by itself is left
		// to the song-end check below.
		if (isPausing && Manager.state == Manager.RunningState.MusicPlaying && !songsAudio[songIdx].isPlaying) {
			songsAudio[songIdx].Play();
		}
		isPausing = false;
		// During a replay Update returns early, so the song-end check and the recording-stop tap
		// are skipped. Each entry waits its own gap, since playbackTime restarts at 0 after every
		// key.
		if (isPlayingBack) {
			float time = ((PianoKeyDown)pianoKeyDownList[playbackIdx]).time;
			playbackTime += Time.deltaTime;
			if (playbackTime >= time) {
				int key = ((PianoKeyDown)pianoKeyDownList[playbackIdx]).key;
				keyControl[key].SetButtonClick();
				keySounds[key].Play();
				playbackTime = 0;
				playbackIdx += 1;
				// OnPlaybackEnd also resets the index, re-enables the keys and returns to Normal.
				if (playbackIdx >= pianoKeyDownList.Count) {
					playbackIdx = 0;
					OnPlaybackEnd();
				}
			}
			return;
		}else {
			if(Manager.state == Manager.RunningState.MusicPlaying && !songsAudio[songIdx].isPlaying) {
				OnMusicEnd();
			}
		}
		
		// Recording is stopped by a tap on the recording object, which is raycast only while
		// Manager.state is Recording.
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = new Ray();
			if (Manager.state == Manager.RunningState.Recording) {
				ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (recording.collider.Raycast(ray, out hit, 1000f)) {
					OnRecordingEnd();	
					if(buttonSound != null){
						buttonSound.Play();
					}
				}
			}
		}
	}
	
	public void OnButtonClick (int data) {
		switch (data) {
		case 0:
			OnMusicBegin();
			break;
		case 1:
			OnPlaybackBegin();
			break;
		case 2:
			// Code 2 does nothing while Recording; that mode ends only through the recording
			// object.
			if (Manager.state == Manager.RunningState.Normal) {
				OnRecordingBegin();
			}
			else if (Manager.state == Manager.RunningState.MusicPlaying) {
				OnMusicEnd();
			}
			else if (Manager.state == Manager.RunningState.RebackPlaying) {
				OnPlaybackEnd();
			}
			break;
		}
	}
	
	/// <summary>
	/// A musicIdx of -1 picks a random song among 0 to 14, as Random.Range with ints excludes 15.
	/// The play button is swapped out only if a recording exists to show it.
	/// </summary>
	public void OnMusicBegin() {
		Manager.state = Manager.RunningState.MusicPlaying;	

		if(SongPanelCtrl.musicIdx == -1){
			songIdx = Random.Range(0,15);
		}else{
			songIdx = SongPanelCtrl.musicIdx;
		}
		songsAudio[songIdx].Play();
		if (hasPlayback) {
			buttonPlay.SetActive(false);
			disactivePlay.SetActive(true);
		}
		buttonMusic.SetActive(false);
		disactiveMusic.SetActive(true);
	}
	
	public void OnMusicEnd() {
		if(songsAudio[songIdx].isPlaying){
			songsAudio[songIdx].Stop();
		}
		if (hasPlayback) {
			buttonPlay.SetActive(true);
			disactivePlay.SetActive(false);
		}
		buttonMusic.SetActive(true);
		disactiveMusic.SetActive(false);
		Manager.state = Manager.RunningState.Normal;
	}
	
	/// <summary>
	/// Broadcasts OnSetButtonEnable(false) to every object under pianoKeyboard, so the keys ignore
	/// touches during replay; OnPlaybackEnd sends true.
	/// </summary>
	public void OnPlaybackBegin() {
		isPlayingBack = true;
		
		buttonPlay.SetActive(false);
		disactivePlay.SetActive(true);
		buttonMusic.SetActive(false);
		disactiveMusic.SetActive(true);
		pianoKeyboard.BroadcastMessage("OnSetButtonEnable", false);
		Manager.state = Manager.RunningState.RebackPlaying;
	}
	
	public void OnPlaybackEnd() {
		isPlayingBack = false;
		playbackIdx = 0;
		playbackTime = 0;
		buttonPlay.SetActive(true);
		disactivePlay.SetActive(false);
		buttonMusic.SetActive(true);
		disactiveMusic.SetActive(false);
		Manager.state = Manager.RunningState.Normal;
		pianoKeyboard.BroadcastMessage("OnSetButtonEnable", true);
	}
	
	/// <summary>
	/// Clears the previous recording and starts timing gaps from now; every other button stays
	/// hidden until OnRecordingEnd.
	/// </summary>
	public void OnRecordingBegin() {
		isRecording = true;
		lastKeyTime = Time.time;
		hasPlayback = false;
		pianoKeyDownList.Clear();
		
		buttonPlay.SetActive(false);
		disactivePlay.SetActive(true);
		buttonMusic.SetActive(false);
		disactiveMusic.SetActive(true);
		buttonRecording.SetActive(false);
		recording.SetActive(true);
		Manager.state = Manager.RunningState.Recording;

	}
	
	/// <summary>
	/// The play button returns only when at least one key was stored during the recording.
	/// </summary>
	public void OnRecordingEnd() {
		isRecording = false;
		if (pianoKeyDownList.Count > 0) {
			hasPlayback = true;
		} else {
			hasPlayback = false;	
		}
		if (hasPlayback) {
			buttonPlay.SetActive(true);
			disactivePlay.SetActive(false);
		}
		buttonMusic.SetActive(true);
		disactiveMusic.SetActive(false);
		buttonRecording.SetActive(true);
		recording.SetActive(false);		
		
		Manager.state = Manager.RunningState.Normal;
	}
	
	/// <summary>
	/// Only presses made while isRecording are stored, as gaps in seconds since the previous press;
	/// the sound prefab spawns in every mode.
	/// </summary>
	public void OnPianoKey(int key) {
		if (isRecording) {
			pianoKeyDownList.Add(new PianoKeyDown(Time.time - lastKeyTime, key));
			lastKeyTime = Time.time;
		}
		GameObject.Instantiate(keySoundsPrefab[key]);
	}
}
