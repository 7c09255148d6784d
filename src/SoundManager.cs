/*
 * Singleton that keeps the sound setting in the PlayerPrefs key "Sound", where 0 means on and is
 * also the default when the key is unset. It mutes or unmutes all audio through
 * AudioListener.volume.
 */
using UnityEngine;

public sealed class SoundManager : DallaVo.SingletonBase<SoundManager>
{
    int soundStatus;

    SoundManager()
    {
        soundStatus = PlayerPrefs.GetInt("Sound");
        SetSound();
    }

    public bool IsSoundOn { get { return soundStatus == 0; } }

    public void ToggleSound()
    {
        // Flips 0 to 1 and 1 to 0.
        soundStatus = Mathf.Abs(soundStatus - 1);
        PlayerPrefs.SetInt("Sound", soundStatus);
        FlurryController.ReportPieChartEvent("Sound", "Pressed", (IsSoundOn)?"On":"Off");
        SetSound();
    }

    void SetSound()
    {
        AudioListener.volume = (IsSoundOn) ? 1 : 0;
    }
}
