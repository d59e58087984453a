/*
 * Binds two sliders to the Music and Effects parameters of an AudioMixer. Any slider change writes
 * both values to the mixer and to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Settings : MonoBehaviour
{
    public Slider ef_vol, music_vol;
    public AudioMixer main;
    private float vol;

    // Start is called before the first frame update
    void Start()
    {
        // Sliders are filled from the mixer before their listeners are added, so this initial
        // assignment does not trigger a save.
        main.GetFloat("Music", out vol);
        music_vol.value = vol;
        music_vol.onValueChanged.AddListener(delegate { SubmitSliderSetting(); });
        main.GetFloat("Effects", out vol);
        ef_vol.value = vol;
        ef_vol.onValueChanged.AddListener(delegate { SubmitSliderSetting(); });
    }

    public void SubmitSliderSetting()
    {
        main.SetFloat("Music", music_vol.value);
        PlayerPrefs.SetFloat("Music_vol", music_vol.value);

        main.SetFloat("Effects", ef_vol.value);
        PlayerPrefs.SetFloat("Effects_vol", ef_vol.value);
    }
}
