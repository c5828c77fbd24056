/*
 * Applies the stored mute setting to the sounds object on start and loads the saved level when
 * play is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelloder : MonoBehaviour
{
    private AudioSource[] audioSources;
    void Start()
    {
        audioSources = GameObject.Find("sounds").GetComponents<AudioSource>();
        if (PlayerPrefs.GetInt("mic") == 0)
        {
            MicControl(false);
        }
        else
        {
            MicControl(true);
        }
    }

    // Update is called once per frame
    void Update()
    {       
    }
    public void PlayGame()
    {
        // If no level was saved, build index 1 is loaded.
        SceneManager.LoadScene(PlayerPrefs.GetInt("level", 1));
    }
    public void MicControl(bool mute)
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].mute = mute;
        }
    }
}
