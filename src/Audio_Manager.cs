/*
 * Keeps a sound on/off switch in the Audio_Status preference, where 1 (the default) means on and
 * any other value means off. Start applies the saved state by setting AudioListener volume to 1 or
 * 0, playing the attached AudioSource when sound is on, and picking the button sprite.
 * Switch_Audio_Status flips the state, saves it, and updates the same three things.
 */
using UnityEngine;
using UnityEngine.UI;

public class Audio_Manager : MonoBehaviour {

    public bool Audio_Enabled;

     public Image Image_Button;
     public Sprite Audio_ON;
     public Sprite Audio_OFF;

	// Use this for initialization
	void Start () {

        if (PlayerPrefs.GetInt("Audio_Status", 1) == 1)
        {
            Audio_Enabled = true;
            AudioListener.volume = 1;
            GetComponent<AudioSource>().Play();

            Image_Button.sprite = Audio_ON;
        }
        else {
            Audio_Enabled = false;
            AudioListener.volume = 0;
            Image_Button.sprite = Audio_OFF;
        }
	}

    public void Switch_Audio_Status()
    {
        if (Audio_Enabled)
        {
            Audio_Enabled = false;
            AudioListener.volume = 0;

            PlayerPrefs.SetInt("Audio_Status", 0);
            PlayerPrefs.Save();
            Image_Button.sprite = Audio_OFF;
        }
        else {
            Audio_Enabled = true;
            AudioListener.volume = 1;

            // Playback starts only if it is not already running, because Start skips Play when
            // audio begins switched off.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }

            PlayerPrefs.SetInt("Audio_Status", 1);
            PlayerPrefs.Save();
            Image_Button.sprite = Audio_ON;
               
       }
    }
}
