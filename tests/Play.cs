/*
 * Drives the game for the tests through Engine and the host's commands. Start saves chosen
 * progress, fixes the random seed, loads a scene and runs its first frame. The helpers then fake
 * wheel stops, click letters and read texts and states of objects by path. The round's phrase is
 * worked out from the board, so tests need no fixed phrase.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game through the host's scenes and commands, on progress that the test saves.
public static class Play
{
    static Play() => Scenes.Register();

    public static void Start(string scene, int coins = 0, int points = 0, int won = 0, int record = 0, int unlocked = 0, int players = 2)
    {
        // Clears prefs left by an earlier test, such as the round number a multiplayer test sets,
        // before the chosen progress is saved.
        PlayerPrefs.DeleteAll();
        State state = GameState.Instance.State;
        state.CoinsGained = coins;
        state.CoinsSpent = 0;
        state.TotalSinglePoints = points;
        state.WonSingleGames = won;
        state.RecordRound = record;
        state.UnlockedWheel = unlocked;
        state.LastMultiGame = new MultiMatch(players);
        GameState.Instance.Save();
        // The fixed seed gives every test the same sequence of Random.Range values.
        UnityEngine.Random.InitState(7);
        Engine.Load(scene);
        // Load only runs Awake, so this first frame is what runs Start.
        Engine.Frame();
    }

    public static State Saved => GameState.Instance.State;

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            // Each reply must be empty; any other reply fails the test and shows it.
            Assert.Equal("", Host.Do(command));
        }
    }

    public static string Text(string path) => Engine.Find(path).GetComponent<Text>().text;
    public static bool Active(string path) => Engine.Find(path).activeInHierarchy;
    public static bool Touchable(string path) => Engine.CanTouch(Engine.Find(path));
    public static string Board => Text("MessageBoard/Text");
    public static bool WheelShown => !Engine.Find("Wheel").GetComponent<Animator>().GetBool("isHidden");
    public static string L(string key) => Localize.GetLocalizedString(key);

    // The wheel stops on a value: its OnWheelSpined is raised as the wheel raises it.
    public static void Spun(int value)
    {
        var wheel = UnityEngine.Object.FindObjectOfType<Wheel>();
        // Reading the private delegate by reflection skips the spin itself, and the frame after it
        // lets the game react.
        var spined = (Action<int>)typeof(Wheel).GetField("OnWheelSpined", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wheel);
        spined(value);
        Engine.Frame();
    }

    // The phrase of the round, found in the phrase list by the hidden places the board shows.
    public static string Phrase()
    {
        string shown = Text("PhraseBoard");
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/Phrases/en.txt"))
            .Single(p => string.Join(" ", p.Select(c => c == ' ' ? ' ' : '_')) == shown);
    }

    public static string Consonants(string phrase) => new string(phrase.Where(c => c != ' ' && !"AEIOU".Contains(c)).Distinct().ToArray());
    public static string Vowels(string phrase) => new string(phrase.Where(c => "AEIOU".Contains(c)).Distinct().ToArray());
    public static char Missing(string phrase) => "BCDFGHJKLMNPQRSTVWXYZ".First(c => !phrase.Contains(c));
    public static int Count(string phrase, char letter) => phrase.Count(c => c == letter);

    public static void Click(string letter) => Do("click PanelLetter/" + letter);

    public static void Type(string phrase)
    {
        foreach (char c in phrase.Where(c => c != ' '))
        {
            Click(c.ToString());
        }
    }
}
