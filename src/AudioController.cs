/*
 * Keeps one persistent AudioController that plays a single looping background track chosen by the
 * static currentSoundScene value, and plays, loops or stops sound effects that callers pass in.
 * Update reads currentSoundScene every frame and passes the matching track index to PlaySound.
 * PlaySound restarts music only when that track is not already playing. Music and effect volumes
 * are loaded from PlayerPrefs in Start and saved through the two setters, so they persist between
 * launches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioController : MonoBehaviour
{

    /// <summary>
    /// Holds the first instance to wake; it stays null until that Awake runs.
    /// </summary>
    public static AudioController Instance { get; private set; }

    public enum CurrentSoundScene
    {
        GameStart,
        WorldSelection,
        LevelSelection,
        Restaurant1,
        Restaurant2,
        Restaurant3,
        Restaurant4,
        Restaurant5,
        Default
    }

    public AudioSource[] sceneBackgroundSounds;
    /// <summary>
    /// Because it is static, it can be changed through the type without a reference to the
    /// instance. Update maps GameStart to index 0 through Restaurant5 to index 7, and Default
    /// starts nothing new.
    /// </summary>
    public static CurrentSoundScene currentSoundScene;

    private float musicVolumn;
    private float effectsVolumn;

    //Awake is always called before any Start functions
    void Awake ()
    {
        // First we check if there are any other instances conflicting
        if (Instance != null)
        {
            // If that is the case, we destroy other instances
            DestroyImmediate(gameObject);
        }
        else
        {
            // The first instance keeps itself and survives scene loads. Any later copy destroys
            // its own GameObject in the branch above, before its Start can run.
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Use this for initialization
    void  Start () {
        musicVolumn = PlayerPrefs.GetFloat(SharedPreferences.musicVolumn, 1f);
        effectsVolumn = PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1f);

        // Start runs only on the surviving instance, so the game-start track is selected once, at
        // launch.
        currentSoundScene = CurrentSoundScene.GameStart;
    }
	
	// Update is called once per frame
	void Update ()
    {
		// Because this runs every frame, sceneBackgroundSounds needs at least eight entries once a
		// restaurant value is set; a missing index throws.
		switch (currentSoundScene)
        {
            case CurrentSoundScene.GameStart:
                {
                    PlaySound(0);
                    break;
                }
            case CurrentSoundScene.WorldSelection:
                {
                    PlaySound(1);
                    break;
                }
            case CurrentSoundScene.LevelSelection:
                {
                    PlaySound(2);
                    break;
                }
            case CurrentSoundScene.Restaurant1:
                {
                    PlaySound(3);
                    break;
                }
            case CurrentSoundScene.Restaurant2:
                {
                    PlaySound(4);
                    break;
                }
            case CurrentSoundScene.Restaurant3:
                {
                    PlaySound(5);
                    break;
                }
            case CurrentSoundScene.Restaurant4:
                {
                    PlaySound(6);
                    break;
                }
            case CurrentSoundScene.Restaurant5:
                {
                    PlaySound(7);
                    break;
                }
            default:
                break;
        }
    }

    public void PlaySound(int soundIndex)
    {
        if (!sceneBackgroundSounds[soundIndex].isPlaying)
        {
            // Stopping every track first leaves only one background track playing. A track that is
            // already playing is skipped above, so per-frame calls don't restart it.
            StopAllSounds();
            sceneBackgroundSounds[soundIndex].Play();
            sceneBackgroundSounds[soundIndex].loop = true;

            sceneBackgroundSounds[soundIndex].volume = musicVolumn;
        }
    }

    public void StopAllSounds()
    {
        for (int i = 0; i < sceneBackgroundSounds.Length; i++)
        {
            sceneBackgroundSounds[i].Stop();
        }
    }

    public void PlayEffect(AudioSource effect)
    {
        if (!effect.isPlaying)
        {
            effect.Play();
            // Volume is fixed when the effect starts, so a later SetEffectsVolumn change reaches
            // only effects started after it.
            effect.volume = effectsVolumn;
        }
    }

    public void PlayEffectInLoop(AudioSource effect)
    {
        if (!effect.isPlaying)
        {
            effect.Play();
            effect.loop = true;
            effect.volume = effectsVolumn;
        }
    }

    public void StopEffect(AudioSource effect)
    {
        if (effect.isPlaying)
        {
            effect.Stop();
        }
    }

    public void SetBackgroundMusicVolumn(float volumn)
    {
        PlayerPrefs.SetFloat(SharedPreferences.musicVolumn, volumn);
        // Reading the stored value back keeps the field equal to what PlayerPrefs holds. Every
        // track, stopped or playing, gets the new volume.
        musicVolumn = PlayerPrefs.GetFloat(SharedPreferences.musicVolumn, 1f);

        for (int i = 0; i < sceneBackgroundSounds.Length; i++)
        {
            sceneBackgroundSounds[i].volume = musicVolumn;
        }
    }

    public void SetEffectsVolumn(float volumn)
    {
        PlayerPrefs.SetFloat(SharedPreferences.effectsVolumn, volumn);
        effectsVolumn = PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1f);
    }
}
