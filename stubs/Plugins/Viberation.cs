// Stand-in for the vibration plug-in: writes how long the phone would vibrate.
using UnityEngine;

public static class Viberation
{
    public static void Vibrate(long milliseconds)
    {
        Debug.Log("[vibrate] " + milliseconds + " ms");
    }
}
