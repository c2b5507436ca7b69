/*
 * Holds one static speed value shared by every instance; Main is empty.
 */
using UnityEngine;

[System.Serializable]
public class BGMovement : MonoBehaviour
{
    public static float bgMoveSpeed;

    public virtual void Main()
    {
    }
}
