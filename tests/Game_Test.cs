using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the static state of XML_DB and the engine stand-in, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a new save folder and runs the game through the host, as a user would.
public abstract class Game_Test
{
    protected string g_str_SaveDir = Path.Combine(Path.GetTempPath(), "game_test_" + Guid.NewGuid().ToString("N"));
    protected StringWriter g_out = new StringWriter();

    protected Game_Test()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", g_str_SaveDir);
        XML_DB.g_bLoad_Done = false;
        Time.timeScale = 1.0f;
        Input.touches = new Touch[0];
        Input.heldKey = KeyCode.None;
        welvitra_fb_work.g_n_storypost = 0;
        Console.SetOut(g_out);
    }

    protected static long NOW { get { return DateTime.Now.Ticks / TimeSpan.TicksPerSecond; } }

    // The save file as a user leaves it: a new player's data changed by _edit.
    protected void Save(Action _edit)
    {
        XML_DB.Q_DataLoad();
        _edit();
        XML_DB.Q_DataSave();
        XML_DB.g_bLoad_Done = false;
    }

    // What the save file holds now.
    protected void Reload()
    {
        XML_DB.g_bLoad_Done = false;
        XML_DB.Q_DataLoad();
    }

    protected static void Frames(int _nFrames)
    {
        for (int i = 0; i < _nFrames; i++)
            EngineLoop.Frame(1.0f / 60.0f);
    }

    protected string Screen_Text()
    {
        Host.Print_Screen();
        return g_out.ToString();
    }
}
