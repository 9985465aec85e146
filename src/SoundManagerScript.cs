/*
 * Plays sounds by name: the click and task-complete clips as one-shots on the main source, and the
 * horn started or stopped on its own source.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{
    public AudioSource audioSource_Component, hornAudioSource_Component, workAudioSource_Component;
    public AudioClip buttonClick, taskComplate;

    public void PlayAudioClip(string clipName)
    {
        // Any name not listed here plays nothing.
        switch (clipName)
        {
            case "buttonClick":
                audioSource_Component.PlayOneShot(buttonClick);
                break;
            case "taskComplate":
                audioSource_Component.PlayOneShot(taskComplate);
                break;
            case "hornStart":
                hornAudioSource_Component.Play();
                break;
            case "hornStop":
                hornAudioSource_Component.Stop();
                break;
        }
    }
}
