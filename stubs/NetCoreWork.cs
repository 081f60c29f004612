// Stand-in for the game's net peers (the multiplayer link), which are not rebuilt here: there are
// no peers, so what is sent to all reaches none.
using System;

public class NetCoreWork
{
    public static int g_n_Stage;
    public static int g_n_OtherGameQuit;

    public static void Send2All_Back2ChatRoom_UnfinishedGame()
    {
        Console.WriteLine("Net: back to the chat room, sent to 0 peers");
    }
}
