/*
 * Starts or stops this object's audio from the Music preference. It first writes defaults of 1 for
 * sound and Music when no sound key exists.
 */
using UnityEngine;

[System.Serializable]
public class MusicController : MonoBehaviour {

	public void Start ()
	{
		if(!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetInt("sound",1);
			PlayerPrefs.SetInt("Music",1);
		}
		audio.Stop ();
		music_on ();
	}
	
	public void music_on(){
		if (PlayerPrefs.GetInt ("Music") == 1)
			audio.Play ();
		else
			audio.Stop ();
	}
	
	public void music_off(){
		if (PlayerPrefs.GetInt ("Music") == 0)
			audio.Stop ();
	}
	
}
