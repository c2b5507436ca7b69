/*
 * Callback targets: one plays the attached audio at a volume parsed from text, the other turns the
 * material yellow.
 */
using UnityEngine;

public class CallbackExample : MonoBehaviour {
	
	void PlaySound (string volume){
		Debug.Log("called back");
		GetComponent<AudioSource>().volume = float.Parse(volume);
		GetComponent<AudioSource>().Play();		
	}
	
	void ChangeToYellow (){
		renderer.material.color = Color.yellow;
	}
}
