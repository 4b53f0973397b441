// Stand-in for the share plug-in: writes the text and link the phone's share sheet would get.
using UnityEngine;

public static class SocialNetworks
{
    public static void ShareURL(string text, string url)
    {
        Debug.Log("[share] " + text + url);
    }
}
