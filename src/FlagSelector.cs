/*
 * Lets a button cycle the player's team through ten slots, showing the matching flag, name and
 * goalkeeper uniform and saving the choice under the playerteam preference. Hovering swaps the
 * button texture and clicking runs Action_perform, with a click sound when the sound preference is
 * 1.
 */
using UnityEngine;

[System.Serializable]
public class FlagSelector : MonoBehaviour {
	public GUITexture btn_GUI ;
	
	public Texture2D normal_texture ;
	public Texture2D selector_texture ;
	
	public GUITexture flag_GUI;
	public Texture2D[] flag_texture ;
	public GUIText flag_text ;
	public string[] flag_name ;
	
	public Teams team = Teams.Player;
	
	public btn_Status Btn_Status = btn_Status.Next ;
	
	public GameObject Goalkeeper ;
	public Texture2D[] uniform_Texture ;
	
	
	/// <summary>
	/// Static, so Next and Back buttons share one team index.
	/// </summary>
	public static int p_flage_no ;
	public static int op_flage_no ;
	
	public void Start()
	{
		p_flage_no = PlayerPrefs.GetInt ("playerteam");
		flag_GUI.texture =	flag_texture[p_flage_no] ;
		Goalkeeper.renderer.material.mainTexture = uniform_Texture [p_flage_no];
		flag_text.text = flag_name [p_flage_no];
	}
	
	public void OnMouseEnter()
	{
		btn_sound ();
		btn_GUI.texture = selector_texture ;
	}
	
	public void OnMouseExit ()
	{
		btn_GUI.texture = normal_texture ;
	}
	
	public void OnMouseUp()
	{
		Action_perform ();
	}


	
	public void Action_perform()
	{
		if (Btn_Status == btn_Status.Next) {
			btn_sound ();
			// Wraps at the ends: Next turns 9 into 0 and Back turns 0 into 9, so each array needs
			// at least ten entries.
			if (p_flage_no < 9) {
				p_flage_no++ ;
			}else{
				p_flage_no = 0 ;
			}
			
		} else if (Btn_Status == btn_Status.Back) {
			btn_sound ();
			if (p_flage_no > 0) {
				p_flage_no-- ;
			}else{
				p_flage_no = 9 ;
			}
			
		}
		PlayerPrefs.SetInt ("playerteam", p_flage_no);
		
		flag_GUI.texture =	flag_texture[p_flage_no] ;
		Goalkeeper.renderer.material.mainTexture = uniform_Texture [p_flage_no];
		flag_text.text = flag_name [p_flage_no];
		Debug.Log(" = "+p_flage_no);
	}
	
	public void btn_sound ()
	{
		if (PlayerPrefs.GetInt ("sound") == 1) {
			audio.PlayOneShot (click_btnsSound);
			}
	}

	
	public AudioClip click_btnsSound;
}
