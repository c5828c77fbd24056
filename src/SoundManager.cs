/*
 * Mutes or unmutes this object's AudioSource and keeps the choice in the PlayerPrefs key "mic" (0
 * means sound on, 1 means muted). Start restores the saved state. ClickMic flips it, and only one
 * of the two buttons is shown at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SoundManager : MonoBehaviour
{
    Button mic_On;
    Button mic_Off;

    /// <summary>
    /// Needs child objects named mic_On and mic_Off that have Button components. A key that was
    /// never set reads as 0, so sound starts unmuted.
    /// </summary>
    void Start()
    {
        mic_On = transform.Find("mic_On").GetComponent<Button>();
        mic_Off = transform.Find("mic_Off").GetComponent<Button>();
        mic_On.onClick.AddListener(ClickMic);
        mic_Off.onClick.AddListener(ClickMic);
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
        // Any value other than 1, including an unset key, counts as unmuted and is switched to
        // muted.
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
