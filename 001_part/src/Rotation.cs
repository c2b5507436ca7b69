/*
 * Start, Update and Main are all empty, so attaching this component adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotation : MonoBehaviour
{

    private bool isMoving;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
