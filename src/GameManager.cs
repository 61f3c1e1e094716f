/*
 * Keeps each player's points for the current round and shows them on the CanvasPanels labels.
 * Start subscribes to GameController's events and sizes the points array from the saved match, or
 * to one entry in single player. Points and turn events change the array at currentTurn, coin
 * events go straight to the saved State, and each change redraws the labels. When the phrase is
 * solved, the round's points are saved and, after two seconds, the next scene is loaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Listens to GameController's events and keeps the points shown on CanvasPanels: the round's points
// and the coins held in single player, one panel a player in multiplayer.
public class GameManager : MonoBehaviour
{
    [SerializeField] private int numPlayers; // 1 single player, 2 (and more) multiplayer

    private GameObject CanvasPanels;
    private int[] points; // the round's points of each player
    private int currentTurn;
    private int lastPoints; // the points held before a bankrupt

    public event Action<int> OnPointsAdded; // prize points of the surprise sector

    private void Awake()
    {
        // Found in Awake so the object exists before Start's first ShowPoints.
        CanvasPanels = GameObject.Find("CanvasPanels");
    }

    private void Start()
    {
        GameController gameController = FindObjectOfType<GameController>();
        gameController.OnPointsChange += Handle_OnPointsChange;
        gameController.OnPointsChangeBack += Handle_OnPointsChangeBack;
        gameController.OnTurnChange += Handle_OnTurnChange;
        // A bankrupt goes to the turn handler, so it passes the turn like OnTurnChange.
        gameController.OnBankrute += Handle_OnTurnChange;
        gameController.OnCoinsChange += Handle_OnCoinsChange;
        gameController.OnGameSolved += Handle_OnGameSolved;

        // The multiplayer size comes from the saved match that MultiSettingsController writes;
        // with 3 players, points has 3 entries.
        points = new int[numPlayers > 1 ? GameState.Instance.State.LastMultiGame.numOfPlayers : 1];
        ShowPoints();
    }

    // Values as GameController sends them: 0 bankrupt, 2 stop, 1 the surprise sector, 5 and 10
    // surprise coins, any other value is added to the current player's points.
    private void Handle_OnPointsChange(int value)
    {
        if (value == 0)
        {
            // Kept before zeroing so Handle_OnPointsChangeBack can give the points back.
            lastPoints = points[currentTurn];
            points[currentTurn] = 0;
        }
        else if (value == 1)
        {
            // Random.Range with ints excludes the upper bound, so the prize is 1 to 10 hundreds:
            // 100 to 1000.
            int prize = UnityEngine.Random.Range(1, 11) * 100;
            points[currentTurn] += prize;
            OnPointsAdded?.Invoke(prize);
        }
        else if (value == 5 || value == 10)
        {
            Handle_OnCoinsChange(value);
        }
        else if (value != 2)
        {
            // Any other value, such as 300, adds 300 to the current player.
            points[currentTurn] += value;
        }
        ShowPoints();
    }

    private void Handle_OnPointsChangeBack()
    {
        points[currentTurn] = lastPoints;
        ShowPoints();
    }

    private void Handle_OnTurnChange()
    {
        // Wraps round: with 3 players, turn 2 goes back to 0; in single player it stays 0.
        currentTurn = (currentTurn + 1) % points.Length;
        ShowPoints();
    }

    private void Handle_OnCoinsChange(int coins)
    {
        GameState.Instance.State.ChangeCoins(coins);
        GameState.Instance.Save();
        ShowPoints();
    }

    private void Handle_OnGameSolved(int type)
    {
        State state = GameState.Instance.State;
        if (numPlayers == 1)
        {
            state.AddWonSingleGame(points[0]);
            GameState.Instance.Save();
            // Invoke calls the method by its name after 2 seconds, so the string must match
            // LoadStatistic.
            Invoke("LoadStatistic", 2f);
        }
        else
        {
            // Only the player whose turn it is at the solve adds the round's points to the match
            // total.
            state.LastMultiGame.points[currentTurn] += points[currentTurn];
            GameState.Instance.Save();
            // The round counter is kept in PlayerPrefs, not in the saved State.
            PlayerPrefs.SetInt("current_round_multi", PlayerPrefs.GetInt("current_round_multi") + 1);
            Invoke("LoadNextRound", 2f);
        }
    }

    private void LoadStatistic()
    {
        SceneManager.LoadScene(SceneNames.Statistic);
    }

    private void LoadNextRound()
    {
        SceneManager.LoadScene(SceneNames.LoadScene);
    }

    private void ShowPoints()
    {
        if (numPlayers == 1)
        {
            Panel("Points").text = Localize.GetLocalizedString("Points") + ": " + points[0];
            // The coins label shows coins gained minus coins spent.
            Panel("Coins").text = Localize.GetLocalizedString("Coins") + ": " + new Statistic(GameState.Instance.State).CoinsToSpend;
            return;
        }
        for (int i = 0; i < CanvasPanels.transform.childCount; i++)
        {
            GameObject panel = CanvasPanels.transform.GetChild(i).gameObject;
            panel.SetActive(i < points.Length);
            if (i < points.Length)
            {
                // The current player is marked, as in "> Player 2: 500".
                panel.GetComponent<Text>().text = (i == currentTurn ? "> " : "") + Localize.GetLocalizedString("Player") + " " + (i + 1) + ": " + points[i];
            }
        }
    }

    private Text Panel(string name)
    {
        return CanvasPanels.transform.Find(name).GetComponent<Text>();
    }
}
