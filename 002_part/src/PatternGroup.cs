using UnityEngine;

/// <summary>
/// Moves its pattern towards the player along -x at the pattern speed.
/// </summary>
public class PatternGroup : MonoBehaviour
{
    // Pattern speed in units per second, set and raised by ScoreKeeper.
    public static float smoothTime;

    void Update()
    {
        transform.position -= Vector3.right * smoothTime * Time.deltaTime;
    }
}
