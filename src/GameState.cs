/*
 * A lazily created single instance holds the State read from the JSON under "game_state"; "{}"
 * gives a fresh State, and Save writes it back and flushes.
 */
using UnityEngine;

public class GameState
{
    private const string Key = "game_state";
    private static GameState instance;

    public static GameState Instance => instance ?? (instance = new GameState());

    public State State { get; private set; }

    private GameState()
    {
        State = JsonUtility.FromJson<State>(PlayerPrefs.GetString(Key, "{}"));
    }

    public void Save()
    {
        PlayerPrefs.SetString(Key, JsonUtility.ToJson(State));
        PlayerPrefs.Save();
    }
}
