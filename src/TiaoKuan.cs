/*
 * Consent panel that is hidden at Start once PlayerPrefs "tongyi" is 1. TongYi sets that key and
 * hides the panel, BuTongYi quits the application, and two methods open web pages.
 */
using UnityEngine;

public class TiaoKuan : MonoBehaviour
{
    void Start()
    {
        if(PlayerPrefs.GetInt("tongyi")==1)
        {
            this.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        
    }
    public void OpenYinSi()
    {
        Application.OpenURL("http://203.0.113.10:8001/privacy/privacy_game.html");
    }
    public void OpenYongHu()
    {
        Application.OpenURL("http://203.0.113.10:8001/privacy/user_agreement_game.html");
    }

    public void TongYi()
    {
        this.gameObject.SetActive(false);
        PlayerPrefs.SetInt("tongyi",1);
    }

    public void BuTongYi()
    {
        Application.Quit();
    }
}
