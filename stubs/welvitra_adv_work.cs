// Stand-in for the game's ad service (banner and interstitial ads), which is not rebuilt here.
using System;

public class welvitra_adv_work
{
    // 0: no interstitial ad has been received.
    public static int g_n_InterReceive = 0;

    public static void Act_Hide_Banner()
    {
        Console.WriteLine("Ads: banner hidden");
    }
}
