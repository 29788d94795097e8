using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent music player: plays the clip the scene assigned under the given name and fades the
/// music volume; the effects volume is the listener volume.
/// </summary>
public class Music : MonoBehaviour
{
    public static Music Instance { get { return instance; } }
    static Music instance = null;

    // clip names: "MainMenu", "1".."10", "credits", "endGame", "completeGame", "winCrazy", "winCalm"
    public AudioClip[] clips;
    public float defaultMusicVolume = 0.5f;

    private AudioSource source;
    // a newer fade stops the older ones, wherever they were started
    private int fadeNumber;
    private float fadeTime = 1f;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        source = GetComponent<AudioSource>();
        defaultMusicVolume = PlayerPrefs.GetFloat("MusicVolume", defaultMusicVolume);
        AudioListener.volume = PlayerPrefs.GetFloat("EffectsVolume", 1f);
        source.volume = defaultMusicVolume;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    // the menu's music comes back with the menu, whatever scene led there
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "MainMenu")
        {
            PlayMusic("MainMenu");
        }
    }

    public void PlayMusic(string musicName)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == musicName)
            {
                fadeNumber++;
                source.volume = defaultMusicVolume;
                if (source.clip != clip || !source.isPlaying)
                {
                    source.clip = clip;
                    source.Play();
                }
                return;
            }
        }
        Debug.LogWarning("Music: no clip " + musicName);
    }

    public IEnumerator VolumeDown()
    {
        return Fade(defaultMusicVolume / 4, false);
    }

    public IEnumerator VolumeUp()
    {
        return Fade(defaultMusicVolume, false);
    }

    public IEnumerator VolumeDownWithParameter(float volume)
    {
        return Fade(volume, false);
    }

    public IEnumerator StopMusic()
    {
        return Fade(0f, true);
    }

    // Unscaled time, because the game is paused (timeScale 0) while the music goes down.
    IEnumerator Fade(float volume, bool stop)
    {
        int number = ++fadeNumber;
        while (number == fadeNumber && source.volume != volume)
        {
            source.volume = Mathf.MoveTowards(source.volume, volume, Time.unscaledDeltaTime / fadeTime);
            yield return null;
        }
        if (stop && number == fadeNumber)
        {
            source.Stop();
        }
    }

    public void ChangeEffectsVolume(float volume)
    {
        AudioListener.volume = volume;
    }

    public void SaveSoundsVolume()
    {
        PlayerPrefs.SetFloat("MusicVolume", defaultMusicVolume);
        PlayerPrefs.SetFloat("EffectsVolume", AudioListener.volume);
        PlayerPrefs.Save();
    }
}
