/*
 * Sets the camera's orthographic size to 3 on start. It first tests the screen's width-to-height
 * ratio against 1.7, 1.5 and 1.6, and if none match it tests dpi divided by 100.
 */
using UnityEngine;

public class UniversalSettings : MonoBehaviour {
	public Camera cam;

	void Start () {
		float ratio;
		
		// The float cast avoids integer division, which would give 1 for a 1920x1080 screen.
		ratio = (float)Screen.width / Screen.height;
        if ((Mathf.Approximately(ratio, 1.7f) || Mathf.Approximately(ratio, 1.5f)) || (Mathf.Approximately(ratio, 1.6f))) 
        {
   			cam.orthographicSize = 3 * 1f;
		}
		else 
		{
			ratio = Screen.dpi;
			ratio = ratio / 100;
			
			if(ratio > 1.7f)
			{
				cam.orthographicSize = 3 * 1f;
			}
			else if (Mathf.Approximately(ratio, 1.5f)) 
        	{
   				cam.orthographicSize = 3 * 1f;
			}
			else if (Mathf.Approximately(ratio, 1.6f))
			{
				cam.orthographicSize = 3 * 1f;
			}
			else
			{
				cam.orthographicSize = 3 * 1f;
			}
		}
   	}
	
	void Update () {		
	}
}
