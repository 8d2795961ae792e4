// Stand-ins for the native offer-wall plugin (Tapjoy), which can't be had here: Init only logs, and
// tap points are received only when a test's own call sends them.
using System;
using UnityEngine;

public static class TapjoyBinding
{
    public static void Init(string applicationId, string secretKey, bool enableLogging)
    {
        Debug.Log("TapjoyBinding.Init");
    }
}

public static class TapjoyManager
{
    public static Action<int> tapPointsReceived;

    /// <summary>For a test's own call: the offer wall pays these points.</summary>
    internal static void ReceiveTapPoints(int points)
    {
        if (tapPointsReceived != null)
        {
            tapPointsReceived(points);
        }
    }
}
