// Stand-in for the channel's ad SDK: it shows no ad. It logs each request and MoreGame, and reports
// each ad closed and watched to the callback that the game hands it, as a callBackInfo in JSON.
using System;
using UnityEngine;

public static class AdSdk
{
    public static Action<string> callback;

    public static void show(int type, int id)
    {
        Debug.Log("ad " + type + "/" + id);
        callback?.Invoke("{\"type\":\"watched\",\"param\":\"" + id + "\",\"msg\":\"closed\"}");
    }

    public static void moregame()
    {
        Debug.Log("more games");
    }
}
