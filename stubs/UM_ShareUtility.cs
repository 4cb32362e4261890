// Stand-in for the native share plug-in: prints what would be shared.
using System;

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message)
    {
        Console.WriteLine("Shared: " + caption + message);
    }
}
