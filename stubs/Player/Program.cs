// Stand-in for the Unity player: builds the game's scenes, steps the frames and delivers taps.
using System;

public static class Program
{
    public static int Main(string[] aArgs)
    {
        Console.WriteLine("The player can't boot the game yet: the scripts it needs are still left out of the build.");
        return 1;
    }
}
