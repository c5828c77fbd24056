/*
 * Toggles mute on this object's AudioSource with its two child buttons, mic_On and mic_Off, both
 * wired to ClickMic. The saved PlayerPrefs int "mic" holds the state, where 0 means sound on and 1
 * means muted. Start shows the matching button, and ClickMic flips and saves the state.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundControl : MonoBehaviour
{
    Button mic_On;
    Button mic_Off;

    // Start is called before the first frame update
    void Start()
    {
        mic_On = transform.Find("mic_On").GetComponent<Button>();
        mic_Off = transform.Find("mic_Off").GetComponent<Button>();

        mic_On.onClick.AddListener(ClickMic);
            mic_Off.onClick.AddListener(ClickMic);

            // An unset key reads as 0, so the first run starts unmuted.
            if (PlayerPrefs.GetInt("mic") == 0)
            {
                mic_On.gameObject.SetActive(true);
                mic_Off.gameObject.SetActive(false);
                transform.GetComponent<AudioSource>().mute = false;
            }
            else
            {
                mic_On.gameObject.SetActive(false);
                mic_Off.gameObject.SetActive(true);
                transform.GetComponent<AudioSource>().mute = true;
            }
        }

    public void ClickMic()
        {
            // Any value other than 1, including an unset key, is taken as on, so the click
            // switches to muted.
            if (PlayerPrefs.GetInt("mic") == 1)
            {
                mic_On.gameObject.SetActive(true);
                mic_Off.gameObject.SetActive(false);
                transform.GetComponent<AudioSource>().mute = false;

                PlayerPrefs.SetInt("mic", 0);
            }
            else
            {
                mic_On.gameObject.SetActive(false);
                mic_Off.gameObject.SetActive(true);
                transform.GetComponent<AudioSource>().mute = true;
                PlayerPrefs.SetInt("mic", 1);
            }


        }
    }
