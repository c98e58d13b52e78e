/*
 * Same mute and volume handling as VolumeManager, applied to the GameMusic-tagged AudioSource. It
 * shares the IsMuted, FirstStart and BackgroundMusicVolume keys, so a mute set in either applies
 * here on the next frame and a saved volume at the next Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeManagerBC : MonoBehaviour
{
    public Image musicMute;

    [Header("Menu Background Music")]
    public AudioSource backgroundMusic;
    public GameObject findAudio;
    public Slider musicVolumeSlider;
    public int muteInt;
    int firstStart;
    // Start is called before the first frame update
    void Start()
    {
        // This mute hits the inspector-assigned backgroundMusic; the tagged source replaces that
        // reference only afterwards.
        muteInt = PlayerPrefs.GetInt("IsMuted");

        if (muteInt == 0)
        {
            backgroundMusic.mute = false;
        }
        else
        {
            backgroundMusic.mute = true;
        }
        findAudio = GameObject.FindGameObjectWithTag("GameMusic");
        backgroundMusic = findAudio.GetComponent<AudioSource>();
        firstStart = PlayerPrefs.GetInt("FirstStart");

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
        // The slider value goes to the source and PlayerPrefs every frame, so a loaded scene
        // starts from the last value either manager saved.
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
        if (musicMute.fillCenter == true)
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
