/*
 * Keeps the music and SFX sliders in step with PlayerPrefs: Awake restores the saved values, and
 * each slider callback broadcasts the new volume through GameEvents and then stores it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    [SerializeField] private Slider musicSlider;
    [SerializeField] private Slider sfxSlider;

    private void Awake()
    {
        LoadSettings();
    }

    public void LoadSettings()
    {
        // Falls back to 0.5 when nothing is saved; these keys must match the ones written in the
        // change handlers.
        float savedMusicVol = PlayerPrefs.GetFloat("musicVolume", 0.5f);
        float savedSfxVol = PlayerPrefs.GetFloat("sfxVolume", 0.5f);
        musicSlider.value = savedMusicVol;
        sfxSlider.value = savedSfxVol;
    }

    public void SaveSetting(string type, float value)
    {
        PlayerPrefs.SetFloat(type, value);
    }

    public void OnMusicVolumeChanged()
    {
        float currentValue = musicSlider.value;
        // Listeners hear the new volume before it is saved; with no subscribers the
        // null-conditional skips the call.
        GameEvents.OnMusicVolumeChanged?.Invoke(currentValue);
        SaveSetting("musicVolume", currentValue);
    }

    public void OnSFXVolumeChanged()
    {
        float currentValue = sfxSlider.value;
        GameEvents.OnSFXVolumeChanged?.Invoke(currentValue);
        SaveSetting("sfxVolume", currentValue);
    }
}
