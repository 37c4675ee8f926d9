// Stand-in for the Discord client (a host program absent here): prints the rich presence it is sent.
using System;

public static class DiscordClient
{
    public static void SetPresence(string details, string state)
    {
        Console.WriteLine("[discord] " + details + (string.IsNullOrEmpty(state) ? "" : ": " + state));
    }
}
