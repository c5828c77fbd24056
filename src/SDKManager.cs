using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's bridge to the channel's ad SDK; one instance, kept across scenes.
/// </summary>
public class SDKManager
{
    private static SDKManager instance;
    // The build's channel; decider branches on "233" and "OPPO".
    public string symbol = "";
    // What a watched video grants: "skip", "again" or "233res".
    public string videoState = "";
    public int winCount;

    public static SDKManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SDKManager();
            AdSdk.callback = instance.CallBack;
        }
        return instance;
    }

    public void AdShowRequest_Unity(int type, int id)
    {
        AdSdk.show(type, id);
    }

    public void MoreGame()
    {
        AdSdk.moregame();
    }

    public void CallBack(string json)
    {
        callBackInfo info = JsonUtility.FromJson<callBackInfo>(json);
        if (info.type != "watched")
        {
            return;
        }
        // Cleared before it is acted on, since the next level asks for an ad of its own.
        string state = videoState;
        videoState = "";
        if (state == "skip")
        {
            Object.FindObjectOfType<UiController>().nextlevel();
        }
        else if (state == "again")
        {
            GameObject.Find("counter").GetComponent<decider>().Again();
        }
        else if (state == "233res")
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
