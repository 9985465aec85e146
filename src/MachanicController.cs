using UnityEngine;

public class MachanicController : MonoBehaviour
{
    public SoundManagerScript soundManager_Script;
    public GameObject workBar_UI;

    // The work bar shows while this is true; the work sound starts when it turns on.
    public bool workBar
    {
        get => workBar_UI.activeSelf;
        set
        {
            if (value && !workBar_UI.activeSelf)
            {
                soundManager_Script.workAudioSource_Component.Play();
            }
            workBar_UI.SetActive(value);
        }
    }
}
