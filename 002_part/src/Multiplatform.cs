/*
 * Places this object through a camera's viewport on wake and keeps one local position per aspect
 * ratio in the serialized resolutions array. GetPosition and SetCurPosition write and read that
 * array by index, and GetPos searches it by ratio. Private helpers map screen size or dpi to a few
 * fixed aspect values and then to the enum.
 */
using UnityEngine;

[AddComponentMenu("Multiplatform")]
public class Multiplatform : MonoBehaviour
{
    public enum AspectRatios
    {
        Aspect3by2,
		Aspect16by9,
		Aspect1024by768,
		Aspect2048by1536,
		Aspect5by3
    }

    public Camera cam;
    public SetPosition[] resolutions;

    private float ratio;
    public float factorX = 50f;
    public float factorY = 50f;
    public float factorZ = 10f;

    // Use this for initialization
    void Awake()
    {
        if (cam == null)
            return;

        Vector3 viewportPos = Vector3.zero;
        viewportPos.x = factorX;
        viewportPos.y = factorY;
        viewportPos.z = factorZ;

        // x and y are viewport coordinates, and z is the distance in world units in front of the
        // camera.
        transform.position = cam.ViewportToWorldPoint(viewportPos);
    }

    public void GetPosition(int index)
    {
        resolutions[index].position = transform.localPosition;
    }
    public void SetCurPosition(int index)
    {
        transform.localPosition = resolutions[index].position;
    }

    public Vector3 GetPos(AspectRatios curRatio)
    {
        Vector3 position = Vector3.zero;
        // The two classes' enums are compared as integers; when several entries match, the last
        // one wins, and no match returns the zero vector.
        for (int idx = 0; idx < resolutions.Length; idx++)
        {
            if ((int)resolutions[idx].aspectRatio == (int)curRatio)
            {
                position = resolutions[idx].position;
            }
        }
        return position;
    }

    float round(float x, int decimalPlaces)
    {
        // Truncates rather than rounds: 1.7777 with 2 places gives floor(177.77) = 177, then 1.77.
        return Mathf.FloorToInt(x * Mathf.Pow(10, decimalPlaces)) / Mathf.Pow(10, decimalPlaces);
    }

    AspectRatios GetAspectRatio(float aspect)
    {
        AspectRatios aspectRatio = AspectRatios.Aspect3by2;

        if (aspect == 1.5f) // 3 by 2 Aspect Ratio
        {
            aspectRatio = AspectRatios.Aspect3by2;
        }
        else if (aspect == 1.33f) // 4 by 3 Aspect Ratio
        {
            // Both 4:3 layouts share the value 1.33, so the screen width decides which one
            // applies.
            if (Screen.width == 1024)
            {
                aspectRatio = AspectRatios.Aspect1024by768;
            }
            else
            {
                aspectRatio = AspectRatios.Aspect2048by1536;
            }
        }
        else if (aspect == 1.77f) // 16 by 9 Aspect Ratio
        {
            aspectRatio = AspectRatios.Aspect16by9;
        }
        else if (aspect == 1.6f) // 5 by 3 Aspect Ratio
        {
            aspectRatio = AspectRatios.Aspect5by3;
        }

        return aspectRatio;
    }

    float GetAspectForAndroid()
    {
		float width = Screen.width;
		float height = Screen.height;
		float aspect = 0;
		
		ratio = width / height;
		
	    // A 1920x1080 screen gives 1.7777, which truncates to 1.77 and so matches here.
	    if (Mathf.Approximately(round(ratio, 2), 1.77f)) 
	    {
	   		aspect = 1.77f;
			return aspect;
	    }
		else if (Mathf.Approximately(ratio, 1.5f)) 
		{
			aspect = 1.5f;
			return aspect;
		}
		else if (Mathf.Approximately(ratio, 1.6f)) 
	    {
	   		aspect = 1.6f;
			return aspect;
	    }
		
		float dpi = Screen.dpi;
		// When the size ratio matches nothing, dpi / 100 is tested instead: 320 dpi gives 3.2,
		// which is above 1.7, so the result is 1.77.
		ratio = dpi / 100;
		if(ratio > 1.7f)
		{
			aspect = 1.77f;
			return aspect;
		}
        else if (Mathf.Approximately(ratio, 1.5f)) 
        {
   			aspect =1.5f;
			return aspect;
		}
		else if (Mathf.Approximately(ratio, 1.6f)) 
        {
   			aspect = 1.6f;
			return aspect;
		}
		
		aspect = 1.5f;
		return aspect;	

    }
}
