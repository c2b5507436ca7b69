/*
 * Keeps this object alive across scene loads, starting from Awake.
 */
using UnityEngine;

public class DoNotDestroy : MonoBehaviour {
	void Awake () {
		DontDestroyOnLoad(this);
	}
}
