/*
 * Button handlers that load the next scene or reload the current one and request ads through
 * SDKManager. Progress is kept in PlayerPrefs by scene build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UiController : MonoBehaviour
{
   
    public void nextlevel()
    {
      
        // No native banner is requested from the scene at build index 1.
        if(SceneManager.GetActiveScene().buildIndex!=1)
        {
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowNativeBanner, 1001);
        }
        
        // Stores the index of the scene about to load; leaving index 3 stores 4.
        PlayerPrefs.SetInt("level",SceneManager.GetActiveScene().buildIndex+1);
        Audiomanager.Instance.next();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        // level2 cycles 0, 1, 0: from 1 it goes to 2 and is reset to 0. restart cycles level3 the
        // same way.
        PlayerPrefs.SetInt("level2",(PlayerPrefs.GetInt("level2"))+1);
        if(PlayerPrefs.GetInt("level2")==2)
        {
            PlayerPrefs.SetInt("level2",0);
        }
    }

    public void restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        PlayerPrefs.SetInt("level3",(PlayerPrefs.GetInt("level3"))+1);
        if(PlayerPrefs.GetInt("level3")==2)
        {
            PlayerPrefs.SetInt("level3",0);
        }
    }

    public void ShowAd()
    {
        SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowNativeBanner, 1001);
    }

    public void ShowPrivacyPolicy()
    {
        Application.OpenURL("http://203.0.113.10:8001/privacy/privacy_game.html");
    }
    /// <summary>
    /// 再来一次
    /// </summary>
     public void Again()
    {
        // Set before the interstitial request, so the value is already in place when SDKManager
        // handles it.
        SDKManager.GetInstance().videoState = "again";
        SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.ShowInterstitialAd, 3001);
    }
}
