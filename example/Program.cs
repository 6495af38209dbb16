// Plays the engine's part for one round: builds the menu and race scenes as the editor would, calls
// Start, runs frames on scaled time, does what a player would and prints what happened.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The components of the loaded scenes, kept static so the tests read them through using static
	/// Program; each LoadMenu or LoadRace replaces them.
	/// </summary>
	public static MusicController music;
	public static FlagSelector next, back;
	public static CountDown_GUI countDown;
	public static GUI_Script hud;
	public static Finish_Script finish;
	public static MonoBehaviour[] race;
	/// <summary>
	/// Click points in pixels for the 800 by 480 screen that Main and the tests set; GUI.Button
	/// counts a point on a rectangle's edge as inside.
	/// </summary>
	public static readonly (float, float) pauseButton = (760, 30), soundButton = (660, 30), leftButton = (250, 290), rightButton = (450, 290);

	/// <summary>
	/// Sets every empty inspector field that holds an engine object to a new one named after the field.
	/// </summary>
	static T Inspect<T> (T component) where T : MonoBehaviour
	{
		// GetFields with no flags returns only public fields; a public Texture field named
		// normal_texture gets a Texture named normal_texture, which is how the tests tell which
		// texture is shown.
		foreach (var field in typeof (T).GetFields ())
			if (field.FieldType.IsSubclassOf (typeof (UnityEngine.Object)) && field.GetValue (component) == null) {
				var value = (UnityEngine.Object) Activator.CreateInstance (field.FieldType);
				value.name = field.Name;
				field.SetValue (component, value);
			}
		return component;
	}

	/// <summary>
	/// Calls the named message on every component of the scene that has it, as the engine does.
	/// </summary>
	static void Send (string message, params MonoBehaviour[] scene)
	{
		// GetMethod with only a name finds public methods, so a component without a public method
		// of that name is skipped.
		foreach (var component in scene)
			component.GetType ().GetMethod (message)?.Invoke (component, null);
	}

	public static void LoadMenu ()
	{
		var flag = new GUITexture ();
		var teamName = new GUIText ();
		var goalkeeper = new GameObject ();
		// Flags, uniforms and names share an index, so team 4 shows flag4, uniform4 and Team 4;
		// ten entries make indexes 0 to 9.
		var flags = Enumerable.Range (0, 10).Select (i => new Texture2D { name = "flag" + i }).ToArray ();
		var uniforms = Enumerable.Range (0, 10).Select (i => new Texture2D { name = "uniform" + i }).ToArray ();
		var names = Enumerable.Range (0, 10).Select (i => "Team " + i).ToArray ();
		// Both selectors share one flag texture, one text and one goalkeeper, so reading them
		// through next shows the result of a click on either.
		FlagSelector Selector (btn_Status status) => Inspect (new FlagSelector { Btn_Status = status, flag_GUI = flag,
			flag_text = teamName, Goalkeeper = goalkeeper, flag_texture = flags, uniform_Texture = uniforms, flag_name = names });
		music = new MusicController ();
		next = Selector (btn_Status.Next);
		back = Selector (btn_Status.Back);
		Send ("Start", music, next, back);
	}

	public static void LoadRace ()
	{
		// Level time restarts at zero so the countdown and HUD timings count from this load.
		Time.timeSinceLevelLoad = 0;
		// finish is not passed through Inspect, so its fields stay as constructed.
		race = new MonoBehaviour[] { countDown = Inspect (new CountDown_GUI ()), hud = Inspect (new GUI_Script ()), finish = new Finish_Script () };
		Send ("Start", race);
	}

	/// <summary>
	/// One frame of the race: time and due Invoke calls, then Update and OnGUI of every component.
	/// </summary>
	public static void Frame (float seconds = 0.25f)
	{
		// Due Invoke calls run before Update; while timeScale is 0 the level time stands still, so
		// nothing new falls due.
		Time.Step (seconds);
		// Cleared each frame, so drawn holds only this frame's drawing.
		GUI.drawn.Clear ();
		Send ("Update", race);
		Send ("OnGUI", race);
		// A key or a click lasts one frame; an unused one is dropped here.
		Input.pressed = KeyCode.None;
		GUI.click = null;
	}

	public static void Click ((float, float) at)
	{
		// The first button whose rectangle holds the point takes the click.
		GUI.click = at;
		Frame ();
	}

	static void Say (string step)
	{
		// Each step prints every preference saved so far.
		Console.WriteLine (step + " | saved " + string.Join (", ", PlayerPrefs.saved.Select (p => p.Key + "=" + p.Value)));
	}

	static void Show (string step)
	{
		Say ($"{step} | time {Time.timeSinceLevelLoad}s x{Time.timeScale}, speed {hud.speedText.text}, level {Application.loadedLevel}, failure sound {hud.audio.isPlaying}");
		Console.WriteLine ("    drew " + string.Join ("; ", GUI.drawn).Replace ("\n", " "));
	}

	static string Team ()
	{
		return $"shows {next.flag_GUI.texture.name}, {next.Goalkeeper.renderer.material.mainTexture.name}, {next.flag_text.text}";
	}

	public static void Main ()
	{
		Screen.width = 800;
		Screen.height = 480;
		LoadMenu ();
		Say ("Menu started: music plays " + music.audio.isPlaying + ", " + Team ());
		// With Music at 0, music_on is expected to leave the music off.
		PlayerPrefs.SetInt ("Music", 0);
		music.music_off ();
		music.music_on ();
		Say ("Music 0, music_off, music_on: music plays " + music.audio.isPlaying);
		PlayerPrefs.SetInt ("Music", 1);
		music.music_on ();
		Say ("Music 1, music_on: music plays " + music.audio.isPlaying);
		next.OnMouseEnter ();
		Say ("Pointer over Next: " + next.btn_GUI.texture.name + ", played " + next.audio.playedOnce.name);
		next.OnMouseExit ();
		Say ("Pointer leaves Next: " + next.btn_GUI.texture.name);
		back.OnMouseUp ();
		Say ("Back clicked: " + Team ());
		next.OnMouseUp ();
		Say ("Next clicked: " + Team ());
		next.OnMouseUp ();
		Say ("Next clicked: " + Team ());

		LoadRace ();
		// 22 frames of 0.25 s make 5.5 s; speed grows by 6 per frame, from 6 to 132, so both
		// padded values like 006 and three-digit ones show.
		for (int frame = 1; frame <= 22; frame++) {
			LapTimer.speedCar = frame * 6;
			Frame ();
			Show ("Race frame " + frame);
		}
		Click (soundButton);
		Frame ();
		Show ("Sound switch clicked");
		// Escape lasts only for the next frame, which Frame then clears.
		Input.pressed = KeyCode.Escape;
		Frame ();
		Show ("Escape pressed");
		Click (leftButton);
		Frame ();
		Show ("Resume clicked");
		Click (pauseButton);
		Show ("Pause button clicked");
		Click (rightButton);
		Show ("Menu clicked");

		// LapTimer is static, so each LoadRace keeps the flags set before it; failure is set here
		// for the arrest screen.
		LoadRace ();
		LapTimer.isLevelFailed = true;
		Frame ();
		Frame ();
		Show ("Arrested, two frames");
		Click (leftButton);
		Show ("Retry clicked");

		LoadRace ();
		// The failed flag from the last race must be cleared, or it would still show the arrest
		// screen.
		LapTimer.isLevelFailed = false;
		LapTimer.isLevelComp = true;
		Frame ();
		Frame ();
		Show ("Escaped, two frames");
		Click (rightButton);
		Show ("Menu clicked");
		// Tags AI and Player each log a result; any other tag logs nothing.
		finish.OnTriggerEnter (new Collider { tag = "AI" });
		finish.OnTriggerEnter (new Collider { tag = "Player" });
		finish.OnTriggerEnter (new Collider { tag = "Untagged" });
	}
}
