using UnityEngine;

/// <summary>
/// Holds whether the player is signed in to the social platform.
/// </summary>
public class InitializeScript : MonoBehaviour
{
    public static bool isUserAuthenticated;
}
