// Stand-in for the Unity player: builds the game's scenes, steps the frames and delivers taps.
// Usage: [--data DIR] [--lang LANGUAGE] [tap Component.Method [argument] | wait SECONDS | show]...
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] aArgs)
    {
        string data = Path.Combine(Path.GetTempPath(), "skijump-data");
        SystemLanguage language = SystemLanguage.English;
        int i = 0;
        for (; i + 1 < aArgs.Length && aArgs[i].StartsWith("--"); i += 2)
        {
            if (aArgs[i] == "--data") data = aArgs[i + 1];
            else if (aArgs[i] == "--lang") language = Enum.Parse<SystemLanguage>(aArgs[i + 1], true);
            else return Usage("unknown option " + aArgs[i]);
        }

        PlayerHost.Boot(data, language);
        if (i == aArgs.Length)
        {
            // With no commands, the run ends after three seconds of frames and one printout,
            // whereas the Unity player keeps stepping frames until the app is closed.
            PlayerHost.Wait(3f);
            Console.Write(PlayerHost.Show());
        }
        while (i < aArgs.Length)
        {
            string command = aArgs[i++];
            if (command == "show")
            {
                Console.Write(PlayerHost.Show());
            }
            else if (command == "wait" && i < aArgs.Length)
            {
                PlayerHost.Wait(float.Parse(aArgs[i++], CultureInfo.InvariantCulture));
            }
            else if (command == "tap" && i < aArgs.Length)
            {
                string target = aArgs[i++];
                string argument = i < aArgs.Length && !IsCommand(aArgs[i]) ? aArgs[i++] : null;
                try
                {
                    PlayerHost.Tap(target, argument);
                }
                catch (InvalidOperationException e)
                {
                    Console.Error.WriteLine(e.Message);
                    return 1;
                }
            }
            else
            {
                return Usage("unknown command " + command);
            }
        }
        // the player leaves the app: it goes to the background, then closes
        EngineHost.Pause(true);
        EngineHost.Quit();
        return 0;
    }

    static bool IsCommand(string aWord) { return aWord == "tap" || aWord == "wait" || aWord == "show"; }

    static int Usage(string aError)
    {
        Console.Error.WriteLine(aError);
        Console.Error.WriteLine("usage: [--data DIR] [--lang LANGUAGE] [tap Component.Method [argument] | wait SECONDS | show]...");
        return 2;
    }
}
