/*
 * Holds audio volumes, control sensitivity and their sliders, reached through a lazily created
 * single instance. Instance returns the cached component. Failing that, it returns one found in
 * the scene or makes a new object carrying it. LoadPlayerPrefs reads the saved volumes, defaulting
 * to 1, and copies them into the sliders.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SettingsManager : MonoBehaviour
{

    #region LazyInstance

    private static SettingsManager instance;

    public static SettingsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SettingsManager>();
                if (instance == null)
                {
                    // Only runs when no active SettingsManager exists, so a usable instance is
                    // always returned.
                    instance = new GameObject("SettingsManager", typeof(SettingsManager)).GetComponent<SettingsManager>();
                }
            }
            return instance;
        }
    }

    #endregion

    [Header("GUI")]
    public Slider soundSlider;
    public Slider musicSlider;
    [Header("Sounds")]
    public AudioSource[] soundEffects;
    public AudioSource music;
    public float soundVolume = 1;
    public float musicVolume = 1;
    [Header("Controls")]
    [Range(0f, 1f)]
    public float sensitivity = 0.5f;

    void Awake()
    {
    }

    void Start()
    {
        // Loading build index 0 restores normal time speed, in case an earlier scene paused it.
        if (Application.loadedLevel == 0)
            Time.timeScale = 1;
    }

    void LoadPlayerPrefs()
    {
        soundVolume = PlayerPrefs.GetFloat("soundVolume", 1);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);

        soundSlider.value = soundVolume;
        musicSlider.value = musicVolume;
    }
}
