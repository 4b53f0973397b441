// Stand-in for the ad plug-in: shows no ad, only says that one was asked for.
using UnityEngine;

public class admobdemo
{
    public static admobdemo instance = new admobdemo();

    public void ShowIntersitail()
    {
        Debug.Log("[ads] interstitial ad asked for (stand-in: none shown)");
    }
}
