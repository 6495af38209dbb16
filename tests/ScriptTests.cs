/*
 * Drives the scripts through Program's LoadMenu, LoadRace, Frame and Click, then checks what was
 * drawn, the preferences saved, the level loaded and the console output. Each test gets a new
 * class instance, whose constructor resets the engine and race statics and captures the console.
 * Tests must not run in parallel, which the assembly attribute ensures, since they share those
 * statics. Timings come from frame lengths passed to Frame: the default is 0.25 s.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The scripts joined as example/ joins them; every test sets the static state they share.
/// </summary>
public class ScriptTests
{
	/// <summary>
	/// Captures console output so Count can count ad and finish messages.
	/// </summary>
	readonly StringWriter log = new StringWriter ();

	public ScriptTests ()
	{
		Console.SetOut (log);
		PlayerPrefs.saved.Clear ();
		Screen.width = 800;
		Screen.height = 480;
		Time.timeScale = 1;
		LapTimer.speedCar = 0;
		LapTimer.isLevelFailed = LapTimer.isLevelComp = false;
		Application.loadedLevel = -1;
	}

	/// <summary>
	/// Only the last frame's drawing, since Frame clears it.
	/// </summary>
	static string Drawn => string.Join ("\n", GUI.drawn);
	string Team => $"{next.flag_GUI.texture.name} {next.Goalkeeper.renderer.material.mainTexture.name} {next.flag_text.text} {PlayerPrefs.GetInt ("playerteam")}";
	/// <summary>
	/// Splitting on the text gives one more piece than occurrences: "ab ab".Split("ab") gives 3
	/// pieces, so 2.
	/// </summary>
	int Count (string logged) => log.ToString ().Split (logged).Length - 1;

	[Fact]
	public void CountdownDrawsEachSignalInItsWindowGrowing ()
	{
		LoadRace ();
		// At 1.25 s signal 1 is drawn; 0.25 s later it has grown by 2 pixels on each side; each
		// further second brings the next signal, and by 5.5 s none is drawn.
		Frame (1.25f);
		Assert.Contains ("signalTexture1 (360, 192, 82, 51)", Drawn);
		Frame ();
		Assert.Contains ("signalTexture1 (358, 190, 86, 55)", Drawn);
		for (int signal = 2; signal <= 4; signal++) {
			Frame (1);
			Assert.Contains ("signalTexture" + signal + " (360, 192, 82, 51)", Drawn);
		}
		Frame (1);
		Assert.DoesNotContain ("signal", Drawn);
	}

	[Fact]
	public void CountdownBoundsAreStrictAndShiftWithReplay ()
	{
		LoadRace ();
		// A replay of 2 shifts the windows: nothing at 1.5 s or at 3.0 s, signal 1 by 3.5 s.
		countDown.animationInReplay = 2;
		Frame (1.5f);
		Assert.DoesNotContain ("signal", Drawn);
		Frame (1.5f);
		Assert.DoesNotContain ("signal", Drawn);
		Frame (0.5f);
		Assert.Contains ("signalTexture1", Drawn);
	}

	[Fact]
	public void FinishLineLogsByTag ()
	{
		LoadRace ();
		finish.OnTriggerEnter (new Collider { tag = "AI" });
		finish.OnTriggerEnter (new Collider { tag = "Player" });
		finish.OnTriggerEnter (new Collider { tag = "Respawn" });
		// The Respawn tag writes nothing.
		Assert.Equal ("You Lose the Game\nYou Win the Game\n", log.ToString ());
	}

	[Fact]
	public void TeamChoiceShowsSavedTeamAndMovesOn ()
	{
		LoadMenu ();
		// With no playerteam saved, the menu shows team 0.
		Assert.Equal ("flag0 uniform0 Team 0 0", Team);
		PlayerPrefs.SetInt ("playerteam", 4);
		LoadMenu ();
		Assert.Equal ("flag4 uniform4 Team 4 4", Team);
		next.OnMouseUp ();
		Assert.Equal ("flag5 uniform5 Team 5 5", Team);
		back.OnMouseUp ();
		Assert.Equal ("flag4 uniform4 Team 4 4", Team);
	}

	[Fact]
	public void TeamIndexWrapsAtBothEndsAndOtherStatusStillSaves ()
	{
		LoadMenu ();
		back.OnMouseUp ();
		Assert.Equal ("flag9 uniform9 Team 9 9", Team);
		next.OnMouseUp ();
		Assert.Equal ("flag0 uniform0 Team 0 0", Team);
		PlayerPrefs.saved.Clear ();
		// p_flage_no is static; with a status that is neither Next nor Back the index stays at 3,
		// yet the team is still shown and saved.
		FlagSelector.p_flage_no = 3;
		next.Btn_Status = (btn_Status) 2;
		next.OnMouseUp ();
		Assert.Equal ("flag3 uniform3 Team 3 3", Team);
	}

	[Fact]
	public void MenuButtonLightsAndClicksOnlyWithSound ()
	{
		PlayerPrefs.SetInt ("sound", 1);
		LoadMenu ();
		next.OnMouseEnter ();
		Assert.Equal ("selector_texture", next.btn_GUI.texture.name);
		Assert.Equal ("click_btnsSound", next.audio.playedOnce.name);
		next.OnMouseExit ();
		Assert.Equal ("normal_texture", next.btn_GUI.texture.name);
		PlayerPrefs.SetInt ("sound", 0);
		back.OnMouseEnter ();
		Assert.Null (back.audio.playedOnce);
	}

	[Fact]
	public void MenuMusicFollowsMusicPreference ()
	{
		LoadMenu ();
		// A first load with no preferences saves sound and Music as 1 and starts the music.
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Music"));
		Assert.True (music.audio.isPlaying);
		PlayerPrefs.SetInt ("Music", 0);
		music.music_off ();
		Assert.False (music.audio.isPlaying);
		music.music_on ();
		Assert.False (music.audio.isPlaying);
	}

	[Fact]
	public void MusicDefaultsOnlyWhenSoundIsMissing ()
	{
		// When sound exists, Music is not defaulted and no music plays.
		PlayerPrefs.SetInt ("sound", 0);
		LoadMenu ();
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.False (PlayerPrefs.HasKey ("Music"));
		Assert.False (music.audio.isPlaying);
	}

	[Fact]
	public void HudShowsSpeedAndStartMessageForTwoSeconds ()
	{
		LoadRace ();
		LapTimer.speedCar = 7;
		// At 1.75 s the start message still shows, and at 2.0 s it is gone.
		Frame (1.75f);
		Assert.Equal ("007", hud.speedText.text);
		Assert.Contains ("texMassage", Drawn);
		Frame ();
		Assert.DoesNotContain ("texMassage", Drawn);
	}

	[Fact]
	public void SpeedIsPaddedToThreeDigits ()
	{
		LoadRace ();
		Assert.Equal ("042", hud.setSpeedFormate (42));
		// From 100 up the speed comes back as the number itself.
		Assert.Equal (123, hud.setSpeedFormate (123));
	}

	[Fact]
	public void PauseStopsTimeAndResumeOrMenuStartIt ()
	{
		LoadRace ();
		// Pausing sets timeScale to 0 and shows one Unity ad.
		Click (pauseButton);
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("texBGPause", Drawn);
		Assert.Equal (1, Count ("Unity ad shown"));
		Click (leftButton);
		Assert.Equal (1, Time.timeScale);
		Frame ();
		Assert.DoesNotContain ("texBGPause", Drawn);
		Click (pauseButton);
		// Menu from the pause screen restores time, loads level 0 and shows one AdMob ad.
		Click (rightButton);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, Count ("AdMob ad shown"));
	}

	[Fact]
	public void EscapePausesWhenNoPauseButtonShows ()
	{
		LoadRace ();
		// A failed race draws no pause button; Escape then pauses.
		LapTimer.isLevelFailed = true;
		Frame ();
		Assert.DoesNotContain ("texPause", Drawn);
		Input.pressed = KeyCode.Escape;
		Frame ();
		Assert.True (GUI_Script.isPause);
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("texBGPause", Drawn);
	}

	[Fact]
	public void SoundSwitchFlipsOnlyExactTrue ()
	{
		LoadRace ();
		// Lowercase true is not taken as on: the first click stores True and draws the off
		// texture, the second stores False.
		PlayerPrefs.SetString ("SoundOn", "true");
		Click (soundButton);
		Assert.Contains ("texSoundOff", Drawn);
		Assert.Equal ("True", PlayerPrefs.GetString ("SoundOn"));
		Click (soundButton);
		Assert.Contains ("texSoundOn", Drawn);
		Assert.Equal ("False", PlayerPrefs.GetString ("SoundOn"));
	}

	/// <summary>
	/// Two frames of a result screen still show only one Unity ad; left reloads level 1, right
	/// loads level 0.
	/// </summary>
	void ShowsResultOnceThenLoadsRaceOrMenu (string background, string message)
	{
		Frame ();
		Frame ();
		Assert.Contains (background, Drawn);
		Assert.Contains ("\"" + message + "\" texMassage1", Drawn);
		Assert.Equal (1, Count ("Unity ad shown"));
		Click (leftButton);
		Assert.Equal (1, Application.loadedLevel);
		Click (rightButton);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, Count ("AdMob ad shown"));
	}

	[Fact]
	public void ArrestScreenShowsOnceWithSoundAndLoadsRaceOrMenu ()
	{
		// SoundOn must be True for the failure sound to play.
		PlayerPrefs.SetString ("SoundOn", "True");
		LoadRace ();
		LapTimer.isLevelFailed = true;
		ShowsResultOnceThenLoadsRaceOrMenu ("texBGFailed", "Your are under arrest");
		Assert.True (hud.audio.isPlaying);
	}

	[Fact]
	public void FailureSoundSkippedWhilePaused ()
	{
		PlayerPrefs.SetString ("SoundOn", "True");
		LoadRace ();
		// Paused before the failure, the sound does not start.
		Click (pauseButton);
		LapTimer.isLevelFailed = true;
		Frame ();
		Assert.False (hud.audio.isPlaying);
	}

	[Fact]
	public void EscapeScreenShowsOnceAndLoadsRaceOrMenu ()
	{
		LoadRace ();
		LapTimer.isLevelComp = true;
		ShowsResultOnceThenLoadsRaceOrMenu ("texBGComp", "Congratulation you escape\nfrom police.");
		// Escape leaves time running here; a click 22 pixels below the left point still hits that
		// button and loads level 1.
		Input.pressed = KeyCode.Escape;
		Click ((250, 312));
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
	}
}
