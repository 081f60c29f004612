// The host: does Unity's and iGUI's part for the game's code and no more. It loads a level, runs
// frames, holds keys and touches, calls click handlers, and prints the screen.
//   dotnet run --project example -- LEVEL [STEP ...]
// LEVEL: World, or a track's scene name (the race). STEP: N runs N frames of 1/60 s; key:NAME holds
// a KeyCode (key: lets go); touch:X holds a touch at x = X (touch: lets go); any other word is a
// handler on the level's code, called with its element.
using System;
using System.Globalization;
using System.Reflection;
using iGUI;
using UnityEngine;

public static class Host
{
    public static string g_str_Level;
    public static MonoBehaviour g_code;

    public static void Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- World|SCENE [N | key:NAME | touch:X | handler] ...");
            Environment.Exit(2);
        }
        Run(args);
        Print_Screen();
    }

    public static void Run(params string[] args)
    {
        if (args[0] == "World")
            Application.LoadLevel(1);
        else
            Application.LoadLevel(args[0]);
        for (int i = 1; i < args.Length; i++)
        {
            string step = args[i];
            int frames;
            if (int.TryParse(step, out frames))
            {
                for (int f = 0; f < frames; f++)
                {
                    Load_Pending();
                    EngineLoop.Frame(1.0f / 60.0f);
                }
            }
            else if (step.StartsWith("key:"))
                Input.heldKey = step == "key:" ? KeyCode.None : Enum.Parse<KeyCode>(step.Substring(4));
            else if (step.StartsWith("touch:"))
                Input.touches = step == "touch:" ? new Touch[0] : new[] { new Touch { position = new Vector2(float.Parse(step.Substring(6), CultureInfo.InvariantCulture), Screen.height / 2) } };
            else
            {
                Load_Pending();
                iGUIRoot.Call(g_code, step);
            }
        }
        Load_Pending();
    }

    // Loads the level the code asked for: level 1 is the World, a scene name a race.
    static void Load_Pending()
    {
        if (!Application.isLoadingLevel)
            return;
        Application.isLoadingLevel = false;
        EngineLoop.Clear();
        GameObject root = new GameObject("iGUIRoot");
        if (Application.loadedLevelName == null)
        {
            g_str_Level = "World";
            g_code = root.AddComponent<iGUICode_World>();
        }
        else
        {
            g_str_Level = Application.loadedLevelName;
            g_code = root.AddComponent<iGUICode_Scence0>();
        }
        iGUIRoot.Fill(g_code);
    }

    // One line for each element that differs from a new one, or that the code showed or hid.
    public static void Print_Screen()
    {
        Console.WriteLine("level: " + g_str_Level);
        foreach (FieldInfo field in g_code.GetType().GetFields())
        {
            iGUIElement element = field.GetValue(g_code) as iGUIElement;
            if (element == null)
                continue;
            string line = "";
            if (!element.enabled)
                line += " off";
            if (element.label.text != "")
                line += " " + element.label.text.Replace("\n", "\\n");
            iGUIImage image = element as iGUIImage;
            if (image != null && image.image != null)
                line += " " + image.image.name;
            if (element.rotation != 0)
                line += " rotation " + element.rotation.ToString("0.0", CultureInfo.InvariantCulture);
            if (element.opacity != 1)
                line += " opacity " + element.opacity.ToString("0.##", CultureInfo.InvariantCulture);
            if (element.positionAndSize.x != 0 || element.positionAndSize.y != 0)
                line += " position " + element.positionAndSize.x + "," + element.positionAndSize.y;
            if (line != "" || element.enabledSet)
                Console.WriteLine(field.Name + ":" + line);
        }
    }
}
