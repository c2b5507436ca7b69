using UnityEngine;

/// <summary>
/// Base of the lost screen's scripts.
/// </summary>
public class LostScript : MonoBehaviour
{
}
