// Stand-in for the game's Facebook service, which is not rebuilt here: a story post always succeeds.
using System;

public class welvitra_fb_work
{
    // 1 once a story post has succeeded.
    public static int g_n_storypost = 0;

    public static void Act_Send_App_Request()
    {
        Console.WriteLine("Facebook: app request sent");
    }

    public static void ShareMessage(int platformID)
    {
        Console.WriteLine("Facebook: story posted");
        g_n_storypost = 1;
    }
}
