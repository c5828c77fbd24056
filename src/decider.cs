/*
 * Runs a level's end conditions and its sound and ad buttons. Each left-button release hides the
 * last remaining object in count. When none are left, the two lower diamonds are hidden and a
 * 1.5-second delay ends the level as lost. Kills reported through deadcount win the level once
 * they reach noofenemy. The gameon flag, mirrored on the aim, gates all of these paths. Results
 * and menu buttons request ads through SDKManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class decider : MonoBehaviour
{
    public GameObject setUI;
    /// <summary>
    /// Clicks hide these from the last index back to the first.
    /// </summary>
    public List<GameObject> count;
    /// <summary>
    /// Clicks still allowed; starts at count.Count.
    /// </summary>
    public int noofchanges;
    public int died = 0;
    public int noofenemy;
    public GameObject winpanel;
    public GameObject losspanel;
    public bool gameon;
    public GameObject Diamond1;
    public GameObject Diamond2;
    public GameObject Diamond3;

    private Button mic_On;
    private Button mic_Off;
    private AudioSource[] audioSources;

    void Start()
    {
        // Found by a fixed child path, so renaming any of these children breaks Start.
        mic_On = transform.Find("setui").Find("setUI").Find("mic").Find("mic_On").GetComponent<Button>();
        mic_Off = transform.Find("setui").Find("setUI").Find("mic").Find("mic_Off").GetComponent<Button>();
        mic_On.onClick.AddListener(ClickMic);
        mic_Off.onClick.AddListener(ClickMic);
        audioSources = GameObject.Find("sounds").GetComponents<AudioSource>();
        // GetInt returns 0 for an unset key, so a first run shows mic_On with sound unmuted; 1
        // means muted.
        if (PlayerPrefs.GetInt("mic") == 0)
        {
            mic_On.gameObject.SetActive(true);
            mic_Off.gameObject.SetActive(false);
            MicControl(false);
        }
        else
        {
            mic_On.gameObject.SetActive(false);
            mic_Off.gameObject.SetActive(true);
            MicControl(true);
        }
        // GameObject.Find returns only active objects; the win panel is active while D1 to D3 are
        // looked up.
        winpanel.SetActive(true);
        Diamond1 = GameObject.Find("D1");
        Diamond2 = GameObject.Find("D2");
        Diamond3 = GameObject.Find("D3");
        gameon = true;
        winpanel.SetActive(false);
        losspanel.SetActive(false);
        noofchanges = count.Count;
    }

    // Update is called once per frame
    void Update()
    {
        // With three objects in count, three releases hide count[2], count[1] and count[0]; the
        // third one leaves noofchanges at 0.
        if (Input.GetMouseButtonUp(0) && gameon == true && noofchanges > 0)
        {
            count[noofchanges - 1].SetActive(false);
            noofchanges = noofchanges - 1;
            if (noofchanges == 0)
            {
                diamonds();
                StartCoroutine(waitforit());
            }
        }
        Debug.Log(noofchanges);
    }
    IEnumerator waitforit()
    {
        // Kills reported during this delay can still win the level first.
        yield return new WaitForSeconds(1.5f);
        // A win or a dead hostage has ended the game meanwhile.
        if (gameon == false)
        {
            yield break;
        }
        gameon = false;
        GameObject.Find("aim").GetComponent<aimlookat>().gameon = false;
        losspanel.SetActive(true);
        Debug.Log("游戏失败");
        ResShow();
        Audiomanager.Instance.gamelost();
    }
    public void deadcount()
    {
        if (gameon == true)
        {
            died = died + 1;
            // Once reached, gameon turns false and later calls change nothing.
            if (died == noofenemy)
            {
                // Uses the clicks left: with two or more left, all three diamonds stay.
                diamonds();
                gameon = false;
                GameObject.Find("aim").GetComponent<aimlookat>().gameon = false;
                winpanel.SetActive(true);
                Audiomanager.Instance.gamewon();
                Debug.Log("游戏胜利");
                ResShow();
            }
        }
    }
    public void diamonds()
    {
        // One click left hides D3, none left hides D3 and D2; D1 stays in every case.
        if (noofchanges == 1)
        {
            Diamond3.SetActive(false);
        }
        if (noofchanges == 0)
        {
            Diamond3.SetActive(false);
            Diamond2.SetActive(false);
        }
    }
    public void hostagedied()
    {
        // A pending waitforit then sees gameon false and stops.
        losspanel.SetActive(true);
        gameon = false;
    }
    IEnumerator Again2()
    {
        // The level resumes with only count[0] shown and one click granted, so the next release
        // again leads to the delayed loss.
        yield return new WaitForSeconds(0.5f);
        losspanel.SetActive(false);
        count[0].SetActive(true);
        gameon = true;
        GameObject.Find("aim").GetComponent<aimlookat>().gameon = true;
        noofchanges = 1;
    }
    public void Again()
    {
        StartCoroutine(Again2());
    }
    public void RestartGame()
    {
        // On this channel the scene is not reloaded here; only videoState is set before the
        // interstitial request.
        if (SDKManager.GetInstance().symbol == "233")
        {
            SDKManager.GetInstance().videoState = "233res";
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowInterstitialAd, 3001);
        }
        else
        {
            // Scene 1 reloads without closing the native banner.
            if (SceneManager.GetActiveScene().buildIndex != 1)
            {
                SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.CloseNativeBanner, 2001);
            }
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    public void BackMain()
    {
        // Every channel except OPPO requests the native banner before scene 0 loads.
        if (SDKManager.GetInstance().symbol != "OPPO")
        {
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowNativeBanner, 1001);
        }
        SceneManager.LoadScene(0);
    }
    public void OpenSet()
    {
        SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowNativeBanner, 1001);
        setUI.SetActive(true);
    }
    public void CloseSet()
    {
        setUI.SetActive(false);
    }
    public void Skip()
    {
        SDKManager.GetInstance().videoState = "skip";
        SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowInterstitialAd, 3001);
    }
    public void ClickMic()
    {
        // Flips the stored flag: 1 becomes 0 and unmutes, anything else becomes 1 and mutes.
        if (PlayerPrefs.GetInt("mic") == 1)
        {
            mic_On.gameObject.SetActive(true);
            mic_Off.gameObject.SetActive(false);
            MicControl(false);
            PlayerPrefs.SetInt("mic", 0);
        }
        else
        {
            mic_On.gameObject.SetActive(false);
            mic_Off.gameObject.SetActive(true);
            MicControl(true);
            PlayerPrefs.SetInt("mic", 1);
        }
    }
    public void MicControl(bool mute)
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].mute = mute;
        }
    }
    public void ResShow()
    {
        // Runs on both win and loss: the first two results show the native banner, the third
        // closes it and resets the counter to 0.
        SDKManager.GetInstance().winCount++;
        if (SDKManager.GetInstance().winCount != 0)
        {
            if (SDKManager.GetInstance().winCount == 1)
            {
                SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowNativeBanner, 1001);
            }
            else if (SDKManager.GetInstance().winCount == 2)
            {
                SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowNativeBanner, 1001);
            }
            else
            {
                SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.CloseNativeBanner, 2001);
                SDKManager.GetInstance().winCount = 0;
            }
        }
    }
}
