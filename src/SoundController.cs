/*
 * Plays a clip through its AudioSource with PlayOneShot, so overlapping hits don't cut each other
 * off.
 */
using UnityEngine;

public class SoundController : MonoSingleton<SoundController>
{
    public AudioSource audioSource;
    public AudioClip hitBirck;
    public AudioClip hitSpecialBrick;
    public AudioClip hitStar;

    public void PlayEffect(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
