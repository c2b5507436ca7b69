/*
 * Serializable pair of a position and an aspect-ratio tag, stored in Multiplatform's resolutions
 * array.
 */
using System;
using UnityEngine;

[Serializable]
public class SetPosition{
    public enum AspectRatios
    {
        Aspect3by2,
		Aspect16by9,
		Aspect1024by768,
		Aspect2048by1536,
		Aspect5by3
    }

    public Vector3 position;
    public AspectRatios aspectRatio;
}
