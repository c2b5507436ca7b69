/*
 * Its only member is an empty Main, so the component does nothing.
 */
using UnityEngine;

[System.Serializable]
public class constraints : MonoBehaviour
{

    public virtual void Main()
    {
    }
}
