/*
 * Serializable message holding a type, a parameter value and a prompt text.
 */
using UnityEngine;

[System.Serializable]
public class callBackInfo  {
    // 消息主体
    public string type;
    // 传值
    public string param;
    // 提示文字
    public string msg;

   
}
