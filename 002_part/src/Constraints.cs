using UnityEngine;
using System.Collections;

public class Constraints : MonoBehaviour
{
    float width, height;
    public GameObject bubbles;
    GameObject bubblesGenerated;
    float limitX = 13.0f;

    // Use this for initialization
    void Start()
    {
        width = Screen.width;
        height = Screen.height;
        // Scales the x limit to the screen aspect, e.g. 16:9 gives 1.78 × 13 / 1.33 ≈ 17.4.
        limitX = (width / height) * 13.0f / 1.33f;

        bubbles.active = false;
    }

    // Update is called once per frame
    void Update()
    {
        // After a final death gravity is on, and clamping stops so the player can fall out of
        // view.
        if (ControlPlayer.gameOver && rigidbody.useGravity)
        {
            return;
        }

        Vector3 pos = transform.localPosition;

        pos.x = Mathf.Clamp(transform.localPosition.x, -limitX, limitX);
        pos.y = Mathf.Clamp(transform.localPosition.y, -2, 9.5f);

        // Bubbles appear once when the player dips to y -1 or lower and follow the player as a
        // child.
        if (transform.localPosition.y <= -1 && bubblesGenerated == null)
        {
            bubblesGenerated = Instantiate(bubbles, transform.position, Quaternion.identity) as GameObject;
            bubblesGenerated.transform.parent = transform;
            bubblesGenerated.SetActive(true);
        }
        else if (transform.localPosition.y > -1 && bubblesGenerated)
        {
            // Unparenting leaves the bubbles in place; they are destroyed a second later.
            bubblesGenerated.transform.parent = null;
            StartCoroutine("WaitForBubblesToDisappear");
        }

        // Depth is pinned to 40 every frame whatever the physics does.
        pos.z = 40.0f;
        transform.localPosition = pos;
    }

    /// <summary>
    /// Coroutine to delay the bubble sprite to disappear.
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitForBubblesToDisappear()
    {
        // Each start destroys the bubbles it was started for, not ones made after it.
        GameObject bubblesToDestroy = bubblesGenerated;
        yield return new WaitForSeconds(1.0f);
        Destroy(bubblesToDestroy);
    }
}
