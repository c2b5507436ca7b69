using UnityEngine;
using System;

public class TakeScreenshot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// GetButtonDown is true only on the frame the button is pressed, so a shot is taken once per press.
		if (Input.GetButtonDown("Jump"))
        {
            // A supersize of 2 doubles the resolution; shots within the same second share a name.
            Application.CaptureScreenshot("Screenshot" + DateTime.Now.ToLongTimeString() + ".png", 2);
        }
	}
}
