/*
 * Checks how wheel stops change points, coins and turns, faking each stop with Spun. In these
 * tests 0 is a bankrupt, 2 a stop, 1 a points surprise and 5 a 5-coin surprise, as the board
 * messages show. The multiplayer tests load MultiSettings or MultiGame and follow the turn marker
 * "> " through the player panels.
 */
using UnityEngine;
using Xunit;
using static Play;

// What each wheel value does to the points, coins and turns, in ClassicGame and MultiGame.
public class RoundPointsTests
{
    [Fact]
    public void ABankruptTakesThePointsAndARespinBringsThemBackFor10Coins()
    {
        Start("ClassicGame", coins: 10);
        string phrase = Phrase();
        Spun(500);
        Click(Consonants(phrase)[0].ToString());
        string points = Text("CanvasPanels/Points");

        // The bankrupt empties the points and offers a respin, which costs the 10 coins and brings
        // back the round's points.
        Spun(0);
        Assert.Equal(L("BankLost"), Board);
        Assert.Equal("Points: 0", Text("CanvasPanels/Points"));
        Assert.True(Touchable("CanvasInterface/RespinButton"));
        Assert.Equal(100, Social.Reported[GPGSIds.achievement_bankrupt]);

        Do("click CanvasInterface/RespinButton");
        Assert.Equal(points, Text("CanvasPanels/Points"));
        Assert.Equal("Coins: 0", Text("CanvasPanels/Coins"));
        Assert.False(Active("CanvasInterface/RespinButton"));
        Assert.True(WheelShown);
    }

    [Fact]
    public void AStopKeepsThePointsAndSurprisesPayPointsOrCoins()
    {
        Start("ClassicGame");
        string consonants = Consonants(Phrase());

        Spun(2);
        Assert.Equal(L("StopWheel"), Board);
        Assert.Equal("Points: 0", Text("CanvasPanels/Points"));
        Assert.True(WheelShown);

        Spun(1);
        Assert.Equal(L("SurpriseName"), Board);
        Click(consonants[0].ToString());
        int prize = int.Parse(Text("CanvasPanels/Points").Substring("Points: ".Length));
        // The surprise prize is random, so the test only checks that it is a whole hundred from
        // 100 to 1000.
        Assert.InRange(prize, 100, 1000);
        Assert.Equal(0, prize % 100);

        Do("click CanvasInterface/SpinButton");
        Spun(5);
        Assert.Equal("5 " + L("SurpriseCoins"), Board);
        Click(consonants[1].ToString());
        Assert.Equal("Coins: 5", Text("CanvasPanels/Coins"));
        Assert.Equal(5, new Statistic(Saved).CoinsToSpend);
        // The coin surprise adds coins and leaves the points from the first pick as they were.
        Assert.Equal("Points: " + prize, Text("CanvasPanels/Points"));
    }

    [Fact]
    public void AMultiplayerMatchStartsFromItsSettingsWithRound1()
    {
        Start("MultiSettings");
        Do("slide MultiSettings/PlayersSlider 3");
        Assert.Equal("3", Text("MultiSettings/PlayersSlider/Value"));

        Do("click MultiSettings/StartButton");
        // Start goes through LoadScene, which shows the round number, and reaches MultiGame after
        // 1.5 s.
        Assert.Equal("LoadScene", Engine.Scene);
        Assert.Equal("Round 1", Text("RoundNumber"));
        Do("wait 1.5");

        Assert.Equal("MultiGame", Engine.Scene);
        Assert.Equal("> Player 1: 0", Text("CanvasPanels/Player1"));
        Assert.True(Active("CanvasPanels/Player3"));
        Assert.False(Active("CanvasPanels/Player4"));
    }

    [Fact]
    public void EachMissStopBankruptWrongAnswerAndPassGivesTheTurnToTheNextPlayer()
    {
        Start("MultiGame", players: 3);
        string phrase = Phrase();
        char consonant = Consonants(phrase)[0];
        Spun(200);
        Click(consonant.ToString());
        string first = "Player 1: " + Count(phrase, consonant) * 200;
        Assert.Equal("> " + first, Text("CanvasPanels/Player1"));

        Do("click CanvasInterface/ButtonPanel/SpinButton");
        Spun(100);
        Click(Missing(phrase).ToString());
        Assert.Equal("> Player 2: 0", Text("CanvasPanels/Player2"));
        Spun(2);
        Assert.Equal("> Player 3: 0", Text("CanvasPanels/Player3"));
        Spun(0);
        // The turn goes 1→2 on the miss, 2→3 on the stop and 3→1 on the bankrupt. Player 1 keeps
        // the points because the bankrupt fell on player 3.
        Assert.Equal("> " + first, Text("CanvasPanels/Player1"));

        Spun(300);
        Do("click CanvasInterface/ButtonPanel/SolveButton");
        Type(new string('Z', phrase.Length));
        Do("click CanvasInterface/YesSolveButton");
        Assert.Equal("> Player 2: 0", Text("CanvasPanels/Player2"));

        Spun(300);
        Do("click CanvasInterface/ButtonPanel/PassButton");
        Assert.Equal("> Player 3: 0", Text("CanvasPanels/Player3"));
        // Player 1's text loses the marker once the turn leaves that player.
        Assert.Equal(first, Text("CanvasPanels/Player1"));
    }

    [Fact]
    public void SolvingAddsTheRoundToTheSolversMatchPointsAndLoadsTheNextRound()
    {
        Start("MultiGame");
        // Set after the load, so solving moves the match from round 1 to round 2.
        PlayerPrefs.SetInt("current_round_multi", 1);
        string phrase = Phrase();
        Spun(200);
        Do("click CanvasInterface/ButtonPanel/PassButton");
        Spun(200);
        char consonant = Consonants(phrase)[0];
        Click(consonant.ToString());

        Do("click CanvasInterface/ButtonPanel/SolveButton");
        Type(phrase.Replace(consonant.ToString(), ""));
        Do("click CanvasInterface/YesSolveButton");

        Assert.Equal(L("WinText"), Board);
        // Player 1 passed, so only player 2 scores; the saved match keeps one total per player.
        Assert.Equal(new[] { 0, Count(phrase, consonant) * 200 }, Saved.LastMultiGame.points);
        Do("wait 2.5");
        Assert.Equal("LoadScene", Engine.Scene);
        Assert.Equal("Round 2", Text("RoundNumber"));
    }
}
