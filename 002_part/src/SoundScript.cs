using UnityEngine;

/// <summary>
/// Plays the game's sound effects through its AudioSource.
/// </summary>
public class SoundScript : MonoBehaviour
{
    public static SoundScript msSingleton;

    public AudioClip coinsCollected;
    public AudioClip UdaakuCollision;
    public AudioClip gameOver;

    void Awake()
    {
        msSingleton = this;
    }

    public static void PlaySound(AudioClip clip, float volume)
    {
        msSingleton.GetComponent<AudioSource>().PlayOneShot(clip, volume);
    }
}
