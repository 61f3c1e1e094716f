using System;

// The player's saved progress. Its public fields are what GameState saves.
[Serializable]
public class State
{
    public int CoinsGained;
    public int CoinsSpent;
    public int WonSingleGames;
    public int TotalSinglePoints;
    public int RecordRound;
    public int UnlockedWheel; // the best wheel unlocked with coins
    public MultiMatch LastMultiGame = new MultiMatch();

    public void UnlockWheelWithCoins(int coins)
    {
        CoinsSpent += coins;
        UnlockedWheel = new Statistic(this).CurrentWheel + 1;
    }

    public void AddWonSingleGame(int points)
    {
        WonSingleGames++;
        TotalSinglePoints += points;
        RecordRound = Math.Max(RecordRound, points);
    }

    public void ChangeCoins(int delta)
    {
        if (delta > 0)
        {
            CoinsGained += delta;
        }
        else
        {
            CoinsSpent -= delta;
        }
    }
}

// The last multiplayer match: its number of players and each player's match points.
[Serializable]
public class MultiMatch
{
    public int numOfPlayers = 2;
    public int[] points = new int[2];

    public MultiMatch() { }

    public MultiMatch(int players)
    {
        numOfPlayers = players;
        points = new int[players];
    }
}
