/*
 * Drives the game only through typed lines and checks two outputs: the lines the stubs log, such
 * as level loads and sound plays, and Player.Screen's text view. Play's constructor resets the
 * static state that outlives a level load (OnStart's private isStartUp flag, the chosen song, the
 * log sink) and then starts the example, so each test sees a first run. Jobs checks what each
 * feature does, Rules the finer conditions of input and paging.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's state is static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example afresh, as a new run of the program, and plays typed lines.
/// </summary>
public abstract class Play {
	protected List<string> log = new List<string>();

	protected Play () {
		typeof(OnStart).GetField("isStartUp", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		SongPanelCtrl.musicIdx = -1;
		// Set before Game.Start so the load level 0 line is caught, and with no timestamp, so
		// lines compare exactly.
		Player.Log = log.Add;
		Game.Start(false);
	}

	protected void Do (params string[] lines) {
		foreach (string line in lines) {
			Game.Do(line);
		}
	}

	protected bool Shows (string start) {
		// The space after the prefix keeps names apart: Title at 400,400 title does not match a
		// line showing title_click.
		return Player.Screen().Any(line => line.StartsWith(start + " "));
	}

	protected void ToPiano () {
		// Taps Play; 0.1 s is six frames, for level 1 to load and its scripts to start.
		Do("tap 300 200", "wait 0.1");
	}
}

public class Jobs : Play {
	[Fact]
	public void SplashFadesOnTheFirstStartOnly () {
		Assert.True(Shows("Start/Splash"));
		Do("wait 0.74");
		Assert.InRange(GameObject.Find("Splash").GetComponent<exSprite>().color.a, 0.4f, 0.6f);
		Do("wait 0.3");
		Assert.False(Shows("Start/Splash"));
		// The load takes effect at the end of the next frame, here the first frame of the wait.
		Application.LoadLevel(0);
		Do("wait 0.1");
		Assert.False(Shows("Start/Splash"));
	}

	[Fact]
	public void PlayLoadsThePiano () {
		Do("tap 300 200", "look");
		Assert.Contains("load level 1", log);
		Assert.True(Shows("Keyboard/Key0/Normal"));
	}

	[Fact]
	public void HomeQuits () {
		Do("tap 500 200");
		Assert.True(Player.quit);
	}

	[Fact]
	public void KeysSoundAndShowPressedUntilReleased () {
		ToPiano();
		Do("press 50 100", "look");
		Assert.Contains("play KeyNote0(Clone) (C4)", log);
		Assert.True(Shows("Keyboard/Key0/Pressed"));
		Do("release", "look");
		Assert.True(Shows("Keyboard/Key0/Normal"));
		Do("key b", "wait 1");
		Assert.Contains("play KeyNote1(Clone) (D4)", log);
		Assert.DoesNotContain(Player.objects, o => o.name == "KeyNote1(Clone)");
	}

	[Fact]
	public void RecordShowsPlayOnlyWhenAKeyWasKept () {
		ToPiano();
		Do("tap 300 440");
		Assert.Equal(Manager.RunningState.Recording, Manager.state);
		Do("tap 300 440", "look");
		Assert.False(Shows("MusicControl/Play/Normal"));
		Do("tap 300 440", "key a", "tap 300 440", "look");
		Assert.Equal(Manager.RunningState.Normal, Manager.state);
		Assert.True(Shows("MusicControl/Play/Normal"));
	}

	[Fact]
	public void PlaybackKeepsTheOrderAndGaps () {
		ToPiano();
		// Record at (300, 440), then c and a 0.5 s apart; the log shows c sounding as KeySound2
		// and a as KeySound0.
		Do("tap 300 440", "wait 0.3", "key c", "wait 0.5", "key a", "tap 300 440");
		List<float> times = new List<float>();
		log.Clear();
		Player.Log = line => {
			log.Add(line);
			times.Add(Time.realtimeSinceStartup);
		};
		Do("tap 200 440", "wait 1");
		Assert.Equal(new[] { "play ButtonSound (click)", "play KeySound2 (E4)", "play KeySound0 (C4)" }, log);
		// The recorded 0.5 s gap, replayed, must land within 0.45 to 0.6 s.
		Assert.InRange(times[2] - times[1], 0.45f, 0.6f);
		Assert.Equal(Manager.RunningState.Normal, Manager.state);
	}

	[Fact]
	public void SongPlaysStopsAndEndsByItself () {
		ToPiano();
		// Music at (100, 440), then key 0 while the song plays; the next asserts want no note
		// clone to sound.
		Do("tap 100 440", "tap 50 100");
		Assert.Equal(Manager.RunningState.MusicPlaying, Manager.state);
		Assert.Contains(log, line => line.StartsWith("play Song"));
		Assert.DoesNotContain(log, line => line.StartsWith("play KeyNote"));
		Do("tap 100 440");
		Assert.Contains(log, line => line.StartsWith("stop Song"));
		Assert.Equal(Manager.RunningState.Normal, Manager.state);
		// 3.2 s is past the 3-second clip, so Advance stops the song by itself.
		Do("tap 100 440", "wait 3.2", "look");
		Assert.Equal(Manager.RunningState.Normal, Manager.state);
		Assert.True(Shows("MusicControl/Music/Normal"));
		// The earlier twin, on the same buttons and songs, also lets a song end by itself.
		OnMusicControl music = GameObject.FindWithTag("MusicContrl").GetComponent<OnMusicControl>();
		music.enabled = false;
		OnMusicControl1 twin = music.gameObject.AddComponent<OnMusicControl1>();
		foreach (FieldInfo field in typeof(OnMusicControl1).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			// Copies each public field OnMusicControl1 declares from the disabled OnMusicControl
			// by the same name.
			field.SetValue(twin, typeof(OnMusicControl).GetField(field.Name).GetValue(music));
		}
		Do("wait 0.1");
		twin.OnMusicBegin();
		Do("wait 3.2");
		Assert.Equal(Manager.RunningState.Normal, Manager.state);
	}

	[Fact]
	public void SongBookChoosesTheSongThatPlays () {
		ToPiano();
		Do("tap 700 400", "look");
		Assert.Contains("play BookSound (page)", log);
		Assert.False(Shows("Book"));
		// Next at 482 turns to page 1, whose second row, at y 380, is entry 6.
		Do("tap 482 230", "tap 400 380");
		Assert.Equal(6, SongPanelCtrl.musicIdx);
		Assert.Contains("play Song6 (song 6)", log);
		Do("tap 648 230", "look");
		Assert.False(Shows("SongPanel"));
		Assert.True(Shows("Book"));
		log.Clear();
		Do("tap 100 440");
		Assert.Contains("play Song6 (song 6)", log);
	}

	[Fact]
	public void EscapePausesFadesTheSongAndResumesIt () {
		ToPiano();
		Do("tap 100 440", "wait 0.5", "key escape", "look");
		Assert.True(Shows("PauseView"));
		Assert.Equal(0, Time.timeScale);
		AudioSource song = Player.objects.Select(o => o.audio).First(a => a && a.isPlaying);
		Do("wait 0.1");
		// The volume moves while Time.timeScale is 0, so the fade cannot depend on scaled time.
		Assert.InRange(song.volume, 0.3f, 0.7f);
		Do("wait 0.2", "tap 50 100");
		Assert.False(song.isPlaying);
		Assert.DoesNotContain(log, line => line.StartsWith("play KeyNote"));
		float at = song.time;
		Do("key escape", "wait 0.5", "look");
		Assert.False(Shows("PauseView"));
		Assert.True(song.isPlaying);
		// Sounds advance on unscaled frames: 0.5 s is 30 frames, about 0.5 s of song time.
		Assert.True(song.time > at + 0.3f);
		Assert.Equal(1, song.volume);
	}

	[Fact]
	public void PauseMenuRestartsAndGoesBack () {
		ToPiano();
		// Escape pauses; Restart at (340, 300) reloads level 1; key a then plays note 0.
		Do("key escape", "tap 340 300", "key a");
		Assert.Equal(2, log.Count(line => line == "load level 1"));
		Assert.Contains("play KeyNote0(Clone) (C4)", log);
		// Back at (460, 300) loads level 0; Play then loads level 1 a third time.
		Do("key escape", "tap 460 300", "wait 0.1", "tap 300 200");
		Assert.Equal(2, log.Count(line => line == "load level 0"));
		Assert.Equal(3, log.Count(line => line == "load level 1"));
	}

	[Fact]
	public void TouchButtonShowsItsClickImageOnlyInItsMode () {
		Do("press 400 400", "look");
		Assert.True(Shows("Title at 400,400 title_click"));
		Do("release", "look");
		Assert.True(Shows("Title at 400,400 title"));
		// Escape pauses the home screen, and then a press on the title does not show title_click.
		Do("key escape", "press 400 400", "look");
		Assert.True(Shows("Title at 400,400 title"));
	}

	[Fact]
	public void AndroidReconnectsTheRegisterService () {
		Assert.DoesNotContain(log, line => line.StartsWith("java"));
		Game.Start(true);
		Assert.Contains("java: call com.talrito.registerlib.Pelrolia_ServiceConnect.ConnectionFromService(com.unity3d.player.UnityPlayer.currentActivity)", log);
	}
}

public class Rules : Play {
	[Fact]
	public void ButtonClicksOnlyOnAReleaseOverItWhileRunning () {
		Do("press 300 200", "release 300 300", "wait 0.1");
		Assert.DoesNotContain("load level 1", log);
		// Paused by escape, a full tap on Play does nothing.
		Do("key escape", "tap 300 200", "wait 0.1");
		Assert.DoesNotContain("load level 1", log);
		// Resumed, a touch leaving Play and coming back clicks on release over it.
		Do("key escape", "press 300 200", "move 300 300", "move 300 200", "release");
		Assert.Contains("load level 1", log);
	}

	[Fact]
	public void AHeldLetterKeepsTheKeyDownAfterTheTouchLifts () {
		ToPiano();
		Do("hold a", "press 50 100", "release", "look");
		Assert.True(Shows("Keyboard/Key0/Pressed"));
		Do("lift a", "look");
		Assert.True(Shows("Keyboard/Key0/Normal"));
	}

	[Fact]
	public void SongPanelStaysWithinItsPagesAndOpensOnTheFirst () {
		ToPiano();
		Do("tap 700 400", "tap 316 230", "look");
		Assert.True(Shows("SongPanel/Page0/Entry0"));
		// Three Nexts stop at the last page, 2, whose first entry is 10.
		Do("tap 482 230", "tap 482 230", "tap 482 230", "look");
		Assert.True(Shows("SongPanel/Page2/Entry10"));
		// Return at 150 closes the panel; reopening the book opens page 0 again.
		Do("tap 150 230", "tap 700 400", "look");
		Assert.True(Shows("SongPanel/Page0/Entry0"));
	}
}
