/*
 * Logs a loss when an object tagged AI enters this trigger, and a win for Player.
 */
using UnityEngine;

[System.Serializable]
public class Finish_Script : MonoBehaviour
{

	public void OnTriggerEnter (Collider other)
	{
		if (other.collider.tag == "AI")
			Debug.Log ("You Lose the Game");
		if (other.collider.tag == "Player")
			Debug.Log ("You Win the Game");
	}
}
