// Stand-in for the app store's in-app purchases, which are not rebuilt here: every purchase
// answers unpaid, and nothing is granted.
using System;

public class welvitra_iap_work
{
    public static void Act_Purchase(string productID)
    {
        Console.WriteLine("Store: " + productID + " not paid");
    }
}
