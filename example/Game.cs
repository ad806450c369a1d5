// The example does Unity's part for the game: it builds level 0 (home) and level 1 (piano) as the
// editor's scene files would, runs the frames on the stand-in engine and turns typed lines into
// touches and keys. Art is blank; a screen pixel is one world unit, on an 800 x 480 screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game {
	/// <summary>
	/// Key i's note name, used as the clip name of its sound and note prefab; the log prints it, as
	/// in KeySound2 (E4).
	/// </summary>
	static readonly string[] notes = { "C4", "D4", "E4", "F4", "G4", "A4", "B4", "C5" };

	/// <summary>
	/// Scale holds the size, as a BoxCollider spans size times scale; the position is stored as
	/// given, so children use absolute coordinates, not offsets.
	/// </summary>
	static GameObject Box (string name, GameObject parent, float x, float y, float w, float h) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		o.transform.localScale = new Vector3(w, h, 1);
		if (parent != null) {
			o.transform.parent = parent.transform;
		}
		return o;
	}

	/// <summary>
	/// The Renderer makes Player.Screen list the object while it is active in the hierarchy.
	/// </summary>
	static GameObject Sprite (string name, GameObject parent, float x, float y, float w, float h) {
		GameObject o = Box(name, parent, x, y, w, h);
		o.AddComponent<Renderer>();
		return o;
	}

	/// <summary>
	/// A button as the scripts hit-test it: Normal and Pressed children, each drawn and with a
	/// collider.
	/// </summary>
	static GameObject Button (string name, GameObject parent, float x, float y, float w, float h) {
		GameObject o = Box(name, parent, x, y, w, h);
		Sprite("Normal", o, x, y, w, h).AddComponent<BoxCollider>();
		Sprite("Pressed", o, x, y, w, h).AddComponent<BoxCollider>();
		return o;
	}

	static ButtonClick Click (string name, GameObject parent, float x, float y, int msgData) {
		ButtonClick click = Button(name, parent, x, y, 100, 40).AddComponent<ButtonClick>();
		click.msgData = msgData;
		return click;
	}

	/// <summary>
	/// The stub's AudioSource stops itself after the clip's length in seconds and logs the clip
	/// name in parentheses.
	/// </summary>
	static AudioSource Sound (string name, GameObject parent, string clip, float length) {
		AudioSource source = Box(name, parent, 0, 0, 0, 0).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip, length = length };
		return source;
	}

	static void Common () {
		// Scripts reach both by tag: Camera.mainCamera looks up MainCamera, and OnPauseBtn finds
		// the Manager under GameController.
		Box("Main Camera", null, 400, 240, 800, 480).AddComponent<Camera>().gameObject.tag = "MainCamera";
		Box("Manager", null, 0, 0, 0, 0).AddComponent<Manager>().gameObject.tag = "GameController";
	}

	/// <summary>
	/// Level 0, the home screen.
	/// </summary>
	public static void Home () {
		Common();
		Box("RegisterCheck", null, 0, 0, 0, 0).AddComponent<RegisterCheck>();
		GameObject start = Box("Start", null, 400, 240, 800, 480);
		start.AddComponent<OnStart>();
		Box("Splash", start, 400, 240, 800, 480).AddComponent<exSprite>();
		GameObject title = Box("Title", null, 400, 400, 400, 80);
		title.AddComponent<BoxCollider>();
		title.AddComponent<exSprite>().atlas = new exAtlas { elements = new[] { new exAtlas.Element { name = "title" }, new exAtlas.Element { name = "title_click" } } };
		title.AddComponent<SPG_Button>().RegisterEvent("title_click", 1);
		Click("Play", null, 300, 200, 0).gameObject.AddComponent<OnButtonPlay>();
		Click("Home", null, 500, 200, 0).gameObject.AddComponent<OnButtonHome>();
	}

	/// <summary>
	/// Level 1, the piano.
	/// </summary>
	public static void Piano () {
		Common();
		GameObject pause = Sprite("PauseView", null, 400, 300, 300, 200);
		string[] pauseButtons = { "Restart", "Back" };
		for (int i = 0; i < 2; i++) {
			// The index doubles as msgData: Restart, at x 340, gets 0 and Back, at 460, gets 1,
			// the values OnPauseBtn.OnButtonClick switches on.
			ButtonClick click = Click(pauseButtons[i], pause, 340 + 120 * i, 300, i);
			click.isPause = false;
			click.gameObject.AddComponent<OnPauseBtn>();
		}

		GameObject control = Box("MusicControl", null, 0, 0, 0, 0);
		// Spelled as SongPanelCtrl.Start looks it up; FindWithTag compares whole strings.
		control.tag = "MusicContrl";
		OnMusicControl music = control.AddComponent<OnMusicControl>();
		music.buttonMusic = Button("Music", control, 100, 440, 80, 60);
		music.disactiveMusic = Sprite("DisactiveMusic", control, 100, 440, 80, 60);
		music.buttonPlay = Button("Play", control, 200, 440, 80, 60);
		music.disactivePlay = Sprite("DisactivePlay", control, 200, 440, 80, 60);
		music.buttonRecording = Button("Record", control, 300, 440, 80, 60);
		music.recording = Box("Recording", control, 300, 440, 80, 60);
		music.buttonSound = Sound("ButtonSound", control, "click", 0.2f);
		// Fifteen 3-second songs, indexed like the fifteen song entries, so entry i plays Song i.
		music.songsAudio = Enumerable.Range(0, 15).Select(i => Sound("Song" + i, control, "song " + i, 3)).ToArray();

		GameObject keyboard = Box("Keyboard", null, 400, 100, 800, 200);
		music.pianoKeyboard = keyboard;
		music.keyControl = new OnPinaoKey[8];
		music.keySounds = new AudioSource[8];
		music.keySoundsPrefab = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			// Key i is centered at x = 50 + 100i: key 0 spans 0 to 100, key 7 spans 700 to 800.
			GameObject key = Box("Key" + i, keyboard, 50 + 100 * i, 100, 100, 200);
			Sprite("Normal", key, 50 + 100 * i, 100, 100, 200).AddComponent<BoxCollider>();
			// Pressed has no collider; only Normal is hit-tested.
			Sprite("Pressed", key, 50 + 100 * i, 100, 100, 200);
			music.keyControl[i] = key.AddComponent<OnPinaoKey>();
			music.keyControl[i].buttonIdx = i;
			music.keySounds[i] = Sound("KeySound" + i, control, notes[i], 0.5f);
			AudioSource note = Sound("KeyNote" + i, null, notes[i], 0.5f);
			note.playOnAwake = true;
			note.gameObject.AddComponent<KeySoundAct>();
			// Out of Player.objects the note is a prefab that runs no frames and is never shown;
			// Object.Instantiate clones it, and playOnAwake starts the clone's sound.
			Player.objects.Remove(note.gameObject);
			music.keySoundsPrefab[i] = note.gameObject;
		}

		GameObject book = Sprite("Book", null, 700, 400, 100, 100);
		book.AddComponent<BoxCollider>();
		book.AddComponent<exSpriteAnimation>();
		BookCtrl bookCtrl = book.AddComponent<BookCtrl>();
		bookCtrl.sound = Sound("BookSound", null, "page", 0.5f);
		GameObject panel = Sprite("SongPanel", null, 400, 330, 600, 300);
		panel.tag = "SongPanel";
		bookCtrl.songPanel = panel;
		SongPanelCtrl songPanel = panel.AddComponent<SongPanelCtrl>();
		songPanel.book = book;
		songPanel.pages = Enumerable.Range(0, 3).Select(p => Box("Page" + p, panel, 400, 340, 400, 200)).ToArray();
		// Entry i goes on page i / 5 at y = 420 - 40 * (i % 5): entry 6 is the second row of page
		// 1, at y 380.
		songPanel.songs = Enumerable.Range(0, 15).Select(i => Sprite("Entry" + i, songPanel.pages[i / 5], 400, 420 - 40 * (i % 5), 400, 36)).ToArray();
		foreach (GameObject entry in songPanel.songs) {
			entry.AddComponent<BoxCollider>();
		}
		string[] buttons = { "Return", "Prev", "Next", "Close" };
		for (int i = 0; i < 4; i++) {
			// Return, Prev, Next and Close sit at x 150, 316, 482 and 648 with msgData 0 to 3.
			Click(buttons[i], panel, 150 + 166 * i, 230, i).gameObject.AddComponent<OnSongPanelBtn>();
		}
		// Each later SetActive(true) calls SongPanelCtrl.OnEnable through the stub, which opens
		// page 0.
		panel.SetActive(false);
	}

	public static void Start (bool android) {
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Level 0 is built at once; the frame after it runs the new scripts' OnEnable and Start
		// before any typed line.
		Player.Start(Home, Piano);
		Player.Frame();
	}

	static KeyCode Key (string name) {
		// Other words count by their first character's code: a is 97, KeyCode.A, and c is 99,
		// unnamed in the stub's enum but still carried by the cast.
		return name == "escape" ? KeyCode.Escape : (KeyCode)name[0];
	}

	/// <summary>
	/// Without X and Y the last position stays, so a bare release lifts where the touch was; each
	/// call is one frame, so tap takes two.
	/// </summary>
	static void Touch (string[] words, bool pressed) {
		if (words.Length > 2) {
			Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
		}
		Input.Set(KeyCode.Mouse0, pressed);
		Player.Frame();
	}

	static void Press (KeyCode key, bool pressed) {
		Input.Set(key, pressed);
		Player.Frame();
	}

	/// <summary>
	/// Runs one typed line: tap X Y, press X Y, move X Y, release [X Y], key L, hold L, lift L (L a letter
	/// or escape), wait SECONDS, look (after one more frame).
	/// </summary>
	public static void Do (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
		case "tap":
			Touch(words, true);
			Touch(words, false);
			break;
		case "press":
		case "move":
			Touch(words, true);
			break;
		case "release":
			Touch(words, false);
			break;
		case "key":
			Press(Key(words[1]), true);
			Press(Key(words[1]), false);
			break;
		case "hold":
			Press(Key(words[1]), true);
			break;
		case "lift":
			Press(Key(words[1]), false);
			break;
		case "wait":
			// Sixty frames a second, whatever Time.timeScale is, so wait 0.5 runs 30 frames; it
			// ends early once the game quits.
			for (int i = 0; i < float.Parse(words[1], CultureInfo.InvariantCulture) * 60 && !Player.quit; i++) {
				Player.Frame();
			}
			break;
		case "look":
			// One frame first, so anything the last input set off, such as a level load at the end
			// of its frame, has run.
			Player.Frame();
			foreach (string shown in Player.Screen()) {
				Player.Log(shown);
			}
			break;
		// A blank line splits into no words, and FirstOrDefault gives null.
		case null:
			break;
		default:
			Player.Log("unknown: " + line);
			break;
		}
	}

	static void Main (string[] args) {
		Player.Log = text => Console.WriteLine(Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture) + " " + text);
		Start(args.Contains("--android"));
		string line;
		// Ends at the end of input or once a line makes the game quit.
		while (!Player.quit && (line = Console.ReadLine()) != null) {
			Do(line);
		}
	}
}
