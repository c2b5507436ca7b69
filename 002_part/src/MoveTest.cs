using UnityEngine;

/// <summary>
/// Moves a cube right at 10 units per second and makes a second cube follow it smoothly, with the
/// camera 129 units behind.
/// </summary>
public class MoveTest : MonoBehaviour
{
    private Transform targetTransform;
    private Transform followerTransform;
    private Transform camTransform;
    private Vector3 pastFollowerPosition;
    private Vector3 pastTargetPosition;

    // Use this for initialization
    void Start()
    {
        camTransform = Camera.main.transform;
        targetTransform = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
        followerTransform = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
        targetTransform.name = "target";
        followerTransform.name = "follower";

    }

    // Update is called once per frame
    void Update()
    {
        targetTransform.position += Vector3.right * Time.deltaTime * 10.0f;
        followerTransform.position = SmoothApproach(pastFollowerPosition, pastTargetPosition, targetTransform.position, 10.0f);
        pastFollowerPosition = followerTransform.position;
        pastTargetPosition = targetTransform.position;

        camTransform.position = new Vector3(targetTransform.position.x, targetTransform.position.y, targetTransform.position.z - 129);
    }

    /// <summary>
    /// Gets the follower to match the target position.
    /// </summary>
    /// <param name='pastPosition'>
    /// Past position.
    /// </param>
    /// <param name='pastTargetPosition'>
    /// Past target position.
    /// </param>
    /// <param name='targetPosition'>
    /// Target position.
    /// </param>
    /// <param name='speed'>
    /// Speed.
    /// </param>
    private Vector3 SmoothApproach(Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float speed)
    {
        // t must be above zero; a zero frame time divides by zero in the next line.
        float t = Time.deltaTime * speed;
        Vector3 v = (targetPosition - pastTargetPosition) / t;
        Vector3 f = pastPosition - pastTargetPosition + v;
        // The follower's offset from the moving target decays by e^-t each frame, so it settles
        // behind the target without overshoot.
        return targetPosition - v + f * Mathf.Exp(-t);
    }
}
