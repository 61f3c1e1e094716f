/*
 * Looks up the game's texts by key in one built-in English table. An unknown key comes back as it
 * is, so a missing entry shows its key on screen rather than failing.
 */
using System.Collections.Generic;

public static class Localize
{
    // One language, English. "Dict" names its folder of wheel art and phrases under Resources.
    private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
    {
        { "Dict", "en" },
        { "AnswerError", "Wrong answer!" },
        { "AnswerNow", "Solve the phrase now!" },
        { "BankLost", "Bankrupt! The points are lost." },
        { "ConsonantEnd", "No consonants are left." },
        { "CookiesContent", "We show ads that are chosen for you. Tap Agree to allow personalized ads, or choose non-personalized ones." },
        { "CookiesContentNon", "You chose non-personalized ads: the ads will not be chosen from your data." },
        { "LearnHowBtn", "Learn how we use your data" },
        { "LetterError", "No letter" },
        { "MoreNeededPoints", "Points needed:" },
        { "NonPersonalizeBtnLink", "Privacy policy" },
        { "RoundText", "Round" },
        { "StopWheel", "Stop! Spin again." },
        { "SurpriseCoins", "coins surprise!" },
        { "SurpriseName", "Surprise! Guess a letter for a prize." },
        { "WinText", "You solved the phrase!" },
        { "Points", "Points" },
        { "Coins", "Coins" },
        { "Player", "Player" },
    };

    public static string GetLocalizedString(string key)
    {
        // A key such as "WheelTitle", not in the table, returns "WheelTitle".
        return strings.TryGetValue(key, out var text) ? text : key;
    }
}
