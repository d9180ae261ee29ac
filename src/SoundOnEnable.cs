/*
 * Each time this object is enabled, plays the AudioSource on the object named "OnEnableSound",
 * found by name once and then cached.
 */
using UnityEngine;

public class SoundOnEnable : MonoBehaviour
{
    private AudioSource onEnableSound;

    private void OnEnable()
    {
        if (onEnableSound == null)
        {
            onEnableSound = GameObject.Find("OnEnableSound").GetComponent<AudioSource>();
        }
        onEnableSound.Play();
    }
}
