/*
 * Keeps the sound-effect mute state and volume in PlayerPrefs and applies them to the
 * SwingSound-tagged AudioSource. Start restores the slider, Update applies the mute flag and
 * slider every frame and saves the volume, and TurnOnOffSoundEffect flips the saved flag for
 * Update to apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwingVolume : MonoBehaviour
{
    public Image soundEffectMute;

    [Header("Game Background Music")]
    public AudioSource gameBC;
    public GameObject findAudioBC;
    public Slider gameVolumeSlider;
    public int muteIntBc;
    int firstStart;
    // Start is called before the first frame update
    void Start()
    {
        // This mute is applied to the inspector-assigned gameBC; the tagged source replaces that
        // reference only at the end of Start.
        muteIntBc = PlayerPrefs.GetInt("IsMutedGameBC");

        if (muteIntBc == 0)
        {
            gameBC.mute = false;
        }
        else
        {
            gameBC.mute = true;
        }

        firstStart = PlayerPrefs.GetInt("FirstStartBc");
        // GetInt returns 0 for a missing key, so only the very first run sets the volume default
        // of 1.
        if (firstStart == 0)
        {
            PlayerPrefs.SetFloat("GameBCVolume", 1);
            PlayerPrefs.SetInt("FirstStartBc", 1);
            firstStart = PlayerPrefs.GetInt("FirstStartBc");
        }

        gameVolumeSlider.value = PlayerPrefs.GetFloat("GameBCVolume");

        findAudioBC = GameObject.FindGameObjectWithTag("SwingSound");
        gameBC = findAudioBC.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("IsMutedGameBC") == 0)
        {
            soundEffectMute.fillCenter = false;
            gameBC.mute = false;
        }
        else
        {
            soundEffectMute.fillCenter = true;
            gameBC.mute = true;
        }

        gameBC.volume = gameVolumeSlider.value;

        PlayerPrefs.SetFloat("GameBCVolume", gameVolumeSlider.value);

    }

    public void TurnOnOffSoundEffect()
    {
        // The image fill doubles as the mute state; the AudioSource itself changes on the next
        // Update.
        if (soundEffectMute.fillCenter == true)
        {
            soundEffectMute.fillCenter = false;
            PlayerPrefs.SetInt("IsMutedGameBC", 0);
        }
        else
        {
            soundEffectMute.fillCenter = true;
            PlayerPrefs.SetInt("IsMutedGameBC", 1);
        }
    }
}
