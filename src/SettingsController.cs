/*
 * Loads the saved music and effects volumes (default 1) into two sliders on Start, forwards slider
 * changes to AudioController, and hides the panel on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    public Slider musicSlider, effectsSlider;

    // Use this for initialization
    void Start()
    {
        musicSlider.value = PlayerPrefs.GetFloat(SharedPreferences.musicVolumn, 1);
        effectsSlider.value = PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeMusicVolumn(float value)
    {
        AudioController.Instance.SetBackgroundMusicVolumn(value);
    }

    public void ChangeEffectsVolumn(float value)
    {
        AudioController.Instance.SetEffectsVolumn(value);
    }

    public void HideSettings()
    {
        gameObject.SetActive(false);
    }
}
