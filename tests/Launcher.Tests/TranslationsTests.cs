/*
 * Checks that Localization.getPatchkit returns text in whichever language Localization.language
 * names, and that an unknown key returns null and logs an error.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TranslationsTests
{
    [Fact]
    public void TextsFollowTheLanguage()
    {
        try
        {
            Localization.language = "fr";
            Assert.Equal("JOUER", Localization.getPatchkit("play"));
            Localization.language = "pl";
            Assert.Equal("Tak", Localization.getPatchkit("yes"));
        }
        finally
        {
            // English is restored even when an assertion fails, since language is set through the
            // class and would otherwise carry into other tests.
            Localization.language = "en";
        }
        Assert.Equal("PLAY", Localization.getPatchkit("play"));
    }

    [Fact]
    public void AMissingKeyGivesNullAndLogsAnError()
    {
        var errors = new List<string>();
        Application.LogCallback keep = (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
        Application.logMessageReceived += keep;
        try
        {
            // Keys are case-sensitive: "play" exists but "Play" does not.
            Assert.Null(Localization.getPatchkit("Play"));
        }
        finally
        {
            Application.logMessageReceived -= keep;
        }
        Assert.Contains("Play is not a member of the IDs enumeration.", errors);
    }
}
