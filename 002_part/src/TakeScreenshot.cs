using UnityEngine;
using System;

public class TakeScreenshot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// GetButton stays true while the button is held, so a shot is taken every frame.
		if (Input.GetButton("Jump"))
        {
            // A supersize of 2 doubles the resolution; shots within the same second share a name.
            Application.CaptureScreenshot("Screenshot" + DateTime.Now.ToLongTimeString() + ".png", 2);
        }
	}
}
