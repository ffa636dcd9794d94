// Stand-in for the ad service that the scripts call: no ad SDK, it only says that an ad was shown.
using System;

public static class AdsCotroller
{
    public static void ShowAds()
    {
        Console.WriteLine("ad shown");
    }
}
