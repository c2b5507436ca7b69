/*
 * Shows a frame rate averaged over updateInterval seconds in the attached GUIText. Start turns the
 * component off when no GUIText is present. Each Update adds the current frame's rate and writes
 * the mean once the interval runs out.
 */
using UnityEngine;

[System.Serializable]
public class FramesPerSecond : MonoBehaviour
{

    public float updateInterval = 0.5F;
    private float accum;
    private int frames;
    private float timeleft;

    public virtual void Start()
    {
        if (!guiText)
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
        }
        else
            timeleft = updateInterval;
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds this frame's rate scaled by timeScale: at timeScale 1 and deltaTime 0.02, this adds
        // 50.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
        if (timeleft > 0)
            return;
        guiText.text = (accum/frames).ToString("f2");
        timeleft = updateInterval;
        accum = 0.0f;
        frames = 0;
    }

    public virtual void Main()
    {
    }
}
