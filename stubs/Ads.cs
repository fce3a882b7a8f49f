// Stand-in for the ad service (AdsHandler over the ad networks' SDKs): there is no ad network here,
// so no ad is shown; each call prints its line.
using UnityEngine;

public class AdsHandler
{
    public static AdsHandler Instance { get; } = new AdsHandler();

    public void ShowIntestitial() => Engine.Print("ad ShowIntestitial");
    public void ShowChartbost() => Engine.Print("ad ShowChartbost");
    public void ShowUnityAd() => Engine.Print("ad ShowUnityAd");
}

namespace UnityEngine.Advertisements
{
    /// <summary>The ad SDK's namespace, which Main_Menu imports; the game shows ads through AdsHandler.</summary>
    public static class Advertisement { }
}
