/*
 * Zooms this object's camera in until its field of view reaches zero, then reloads the current
 * level. StartZooming launches Zoom by name as a coroutine. Each frame, Zoom lowers the field of
 * view by up to 15 degrees per second. Start must run before Zoom, which reads the transform that
 * Start caches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmoothFollow2D : MonoBehaviour
{

    private int smoothTime = 30;
    private Transform thisTransform;
    private Vector2 velocity;

    public float speed;

    public Transform target;
    public int dist;
    public float timeInterval = 10f;
    public float nextTime = 1f;
    public float timeForSpeedIncrease = 5f;

    public virtual void Start()
    {
        thisTransform = transform;
    }

    public virtual void StartZooming()
    {
        print("Zooming");
        StartCoroutine("Zoom");
    }

    public virtual IEnumerator Zoom()
    {
        while (true)
        {
            // The exact zero test works because MoveTowards stops at its target without
            // overshooting, so the field of view lands on exactly 0.
            if (thisTransform.camera.fieldOfView == 0)
            {
                Application.LoadLevel(Application.loadedLevel);
                break;
            }

            print(thisTransform.camera.fieldOfView);
            thisTransform.camera.fieldOfView =
                Mathf.MoveTowards(thisTransform.camera.fieldOfView, 0,
                    Time.deltaTime*15f);
            yield return null;
        }
    }

    public virtual void Main()
    {
    }
}
