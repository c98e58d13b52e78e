/*
 * Keeps menu music mute state and volume in PlayerPrefs under IsMuted and BackgroundMusicVolume,
 * the keys VolumeManagerBC also uses, and applies them to the Music-tagged AudioSource. Update
 * applies the flag and slider every frame and saves the volume; TurnOnOffMusic only flips the flag
 * and image fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeManager : MonoBehaviour
{
    public Image musicMute;

    [Header("Menu Background Music")]
    public AudioSource backgroundMusic;
    public GameObject findAudio;
    public Slider musicVolumeSlider;
    public int muteInt;
    int firstStart;
    void Start()
    {
       // Applied to the inspector-assigned backgroundMusic, before the tagged lookup below
       // replaces the reference.
       muteInt = PlayerPrefs.GetInt("IsMuted");

        if(muteInt == 0) 
        {
            backgroundMusic.mute = false;
        }
        else
        {
            backgroundMusic.mute = true;
        }

        findAudio = GameObject.FindGameObjectWithTag("Music");
        backgroundMusic = findAudio.GetComponent<AudioSource>();
        firstStart = PlayerPrefs.GetInt("FirstStart");

        // A missing FirstStart reads as 0, so the volume defaults to 1 just once; VolumeManagerBC
        // checks the same key.
        if (firstStart == 0)
        {
            PlayerPrefs.SetFloat("BackgroundMusicVolume", 1);
            PlayerPrefs.SetInt("FirstStart", 1);
            firstStart = PlayerPrefs.GetInt("FirstStart");
        }

        musicVolumeSlider.value = PlayerPrefs.GetFloat("BackgroundMusicVolume");

    }

    // Update is called once per frame
    void Update()
    {
        backgroundMusic.volume = musicVolumeSlider.value;

        PlayerPrefs.SetFloat("BackgroundMusicVolume", musicVolumeSlider.value);

        if (PlayerPrefs.GetInt("IsMuted") == 0)
        {
            musicMute.fillCenter = false;
            backgroundMusic.mute = false;
        }
        else
        {
            musicMute.fillCenter = true;
            backgroundMusic.mute = true;
        }

    }

    public void TurnOnOffMusic()
    {
        if(musicMute.fillCenter == true)
        {
            musicMute.fillCenter = false;
            PlayerPrefs.SetInt("IsMuted", 0);
        }
        else
        {
            musicMute.fillCenter = true;
            PlayerPrefs.SetInt("IsMuted", 1);
        }
    }

}
