/*
 * Runs the in-race HUD and overlay screens, reading LapTimer's static speed and level state on
 * each OnGUI call. Pausing by button or Escape freezes Time.timeScale and shows an ad, and the
 * pause panel can resume or load scene 0. Failure and completion panels offer reloading scene 1 or
 * returning to scene 0. A start message shows until letGo runs two seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Script : MonoBehaviour {
	
	/// <summary>
	/// Screen size is read once when the component is created, so layouts do not follow later
	/// resolution changes.
	/// </summary>
	float SW = Screen.width, SH = Screen.height;
	
	public GUIStyle texPause;
	public Texture texBGPause;
	public GUIStyle texResume;
	public GUIStyle texMenu;
	public GUIStyle texMassage;
	public GUIStyle texMassage1;
	public Texture texBGFailed;
	public GUIStyle texRetry;
	
	bool isRun;
	
	/// <summary>
	/// Guards the one-time ad and sound when a failure or completion panel first appears, and both
	/// panels share it.
	/// </summary>
	bool playOnce;
	public Texture texBGComp;
	public GUIStyle texplayAgain;

	public Texture2D loading;
	bool loadingStatus = false;
	int i = 0 ;
	
	
	/// <summary>
	/// Static, so other scripts can read the pause state; Start resets it because a static keeps
	/// its value across scene loads.
	/// </summary>
	public static bool isPause = false;
	
	public GUIText speedText;
	
	public GUIStyle texSoundOn;
	public GUIStyle texSoundOff;
	public void Start ()
	{
		isPause = false;
		isRun = false;
		playOnce = false;
		Invoke ("letGo", 2f);
		loadingStatus = false;
	}
	
	public void letGo()
	{
		isRun = true;
	}
	
	public void OnGUI()
	{
		speedText.text = setSpeedFormate (LapTimer.speedCar)+"";
		if (!isPause && !LapTimer.isLevelFailed) {
			if (GUI.Button (new Rect (SW - SH * 0.119f, SH * 0.02f, SH * 0.11f, SH * 0.11f), "", texPause)) {
				isPause = true;
				Time.timeScale = 0;
				AdManager.showUnityAd ();
			}

			// The sound setting is stored as the strings True and False under SoundOn; each click
			// flips it and saves at once.
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				if (GUI.Button (new Rect (SW - SH * 0.33f, SH * 0.02f, SH * 0.13f, SH * 0.11f), "", texSoundOn)) {
					PlayerPrefs.SetString ("SoundOn", "False");
					PlayerPrefs.Save ();
				}
			} else {
				if (GUI.Button (new Rect (SW - SH * 0.33f, SH * 0.02f, SH * 0.13f, SH * 0.11f), "", texSoundOff)) {
					PlayerPrefs.SetString ("SoundOn", "True");
					PlayerPrefs.Save ();
				}
			}
		
		}


		if (isPause) {
			GUI.DrawTexture (new Rect (SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.55f), texBGPause);
			if (GUI.Button (new Rect (SW * 0.27f, SH * 0.25f + SH * 0.3f, SW * 0.2f, SH * 0.09f), "", texResume)) {
					Time.timeScale = 1;
					isPause = false;
			}
			if (GUI.Button (new Rect (SW * 0.52f, SH * 0.25f + SH * 0.3f, SW * 0.2f, SH * 0.09f), "", texMenu)) {
					Time.timeScale = 1;
					Application.LoadLevel (0);
					AdManager.showAdMobAd ();
			}		
			
		}
		
		if (!isRun)
			GUI.Button (new Rect (SW * 0.2f, SH * 0.1f + SH * 0.2f, SW * 0.65f, SH * 0.07f), "", texMassage);
		
		
		if (LapTimer.isLevelFailed) {
			if (!playOnce) {
				playOnce = true;
				AdManager.showUnityAd ();
				// The arrest sound plays only when sound is on and the game is not paused.
				if (PlayerPrefs.GetString ("SoundOn") == "True" && Time.timeScale == 1)
					audio.Play ();
			}
			GUI.DrawTexture (new Rect (SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.55f), texBGFailed);
			texMassage1.fontSize = 28;
			GUI.Label (new Rect (SW * 0.25f, SH * 0.1f + SH * 0.3f, SW * 0.5f, SH * 0.09f), "Your are under arrest", texMassage1);
			if (GUI.Button (new Rect (SW * 0.27f, SH * 0.25f + SH * 0.3f, SW * 0.2f, SH * 0.09f), "", texRetry)) {
				loadingStatus = true;
				Application.LoadLevel (1);
			}
			if (GUI.Button (new Rect (SW * 0.52f, SH * 0.25f + SH * 0.3f, SW * 0.2f, SH * 0.09f), "", texMenu)) {
				loadingStatus = true;
				Application.LoadLevel (0);
				AdManager.showAdMobAd ();
			}		
		}
		
		if (LapTimer.isLevelComp) {
			if (!playOnce) {
				playOnce = true;
				AdManager.showUnityAd ();
			}
			GUI.DrawTexture (new Rect (SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.55f), texBGComp);
			texMassage1.fontSize = 24;
			GUI.Label (new Rect (SW * 0.25f, SH * 0.1f + SH * 0.3f, SW * 0.5f, SH * 0.09f), "Congratulation you escape\nfrom police.", texMassage1);
			if (GUI.Button (new Rect (SW * 0.27f, SH * 0.25f + SH * 0.32f, SW * 0.2f, SH * 0.09f), "", texplayAgain)) {
				loadingStatus = true;
				Time.timeScale = 1;
				Application.LoadLevel (1);
			}
			if (GUI.Button (new Rect (SW * 0.52f, SH * 0.25f + SH * 0.32f, SW * 0.2f, SH * 0.09f), "", texMenu)) {
				loadingStatus = true;
				Time.timeScale = 1;
			    Application.LoadLevel (0);
				AdManager.showAdMobAd ();
			}		
		}
	}
	
    /// <summary>
    /// Pads speed to three digits: 7 gives "007" and 42 gives "042", while 150 is returned as the
    /// number itself. Concatenation turns the result into text.
    /// </summary>
    public	object setSpeedFormate (int speed)
	{
		if (speed > 99)
			return speed;
		else if (speed > 9)
			return "0" + speed;
		else
			return "00" + speed;

	}
	
	public void Update()
	{
		// Escape pauses the same way as the pause button, even while a failure or completion panel
		// is showing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isPause = true;
			Time.timeScale = 0;
			AdManager.showUnityAd ();
		}
	}
}
