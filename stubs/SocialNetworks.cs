// Stand-in for the phone's share sheet: it writes the text and the address it would share.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string text, string url)
    {
        Console.WriteLine("share: " + text + " " + url);
    }
}
