using UnityEngine;

/// <summary>
/// Plays the game's sound effects through the AudioSource on the same object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioClip buttonSfx;
    public AudioClip itemGetSfx;
    public AudioClip coinSfx;

    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayButtonSfx()
    {
        audioSource.PlayOneShot(buttonSfx);
    }

    public void PlayItemGetSfx()
    {
        audioSource.PlayOneShot(itemGetSfx);
    }

    public void PlayCoinSfx()
    {
        audioSource.PlayOneShot(coinSfx);
    }
}
