// Stand-in for the game's device plug-in; there is no device here.
using System;

public static class AndroidPlugins
{
    public static string getSHA1() { return ""; }
    public static bool isEmulator() { return false; }
    public static bool isHacker() { return false; }
    public static void shareApplication() { Console.WriteLine("Share request: application"); }
    public static void shareText(string text) { Console.WriteLine("Share request: " + text); }
}
