/*
 * Forwards each click of this object's Button to SDKManager's MoreGame call, logging the click.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoreGame : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(ClickMore);
    }

    void Update()
    {
        
    }
    public void ClickMore()
    {
        SDKManager.GetInstance().MoreGame();
        Debug.Log("点击更多游戏");
    }
}
