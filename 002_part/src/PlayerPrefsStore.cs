using UnityEngine;

/// <summary>
/// Base of the scripts that save values to PlayerPrefs.
/// </summary>
public class PlayerPrefsStore : MonoBehaviour
{
    public void SavePlayerPrefs(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
