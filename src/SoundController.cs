/*
 * Keeps exactly one of soundOn and soundOff active to match SoundManager's state, refreshing every
 * frame.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public GameObject soundOn, soundOff;

    bool started;

    void OnEnable()
    {
        // The first enable happens before Start and is skipped. Later re-enables refresh the
        // buttons at once instead of waiting for Update.
        if (started)
        {
            SetButtons();
        }
    }

    void Start()
    {
        started = true;
    }

    void ToggleSound()
    {
        SoundManager.Instance.ToggleSound();
    }

    void Update()
    {
        SetButtons();
    }

    void SetButtons()
    {
        if (SoundManager.Instance.IsSoundOn)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }
    }
}
