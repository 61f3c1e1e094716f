/*
 * Checks single-player rules of ClassicGame. Each test loads the scene with chosen progress, fakes
 * wheel stops with Spun and clicks letters and buttons by path. It then compares the message
 * board, the phrase board, the points and coins texts and the saved state. Each test first reads
 * the drawn phrase from the board, so letters, counts and expected points are worked out rather
 * than fixed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// A single-player round in the ClassicGame scene.
public class ClassicGameTests
{
    [Fact]
    public void PickingAConsonantScoresItsPlacesAndAMissBringsTheWheelBack()
    {
        Start("ClassicGame");
        string phrase = Phrase();
        char consonant = Consonants(phrase)[0];
        int count = Count(phrase, consonant);

        Spun(200);
        Click(consonant.ToString());

        // The board names the letter and its places, such as "'R' x2", and the points are places
        // times the value: 2 × 200 = 400.
        Assert.Equal("'" + consonant + "' x" + count, Board);
        Assert.Equal("Points: " + count * 200, Text("CanvasPanels/Points"));
        Assert.Equal(count, Text("PhraseBoard").Count(c => c == consonant));
        // After one pick, the other letters can't be picked until the next spin.
        Assert.False(Touchable("PanelLetter/" + Consonants(phrase)[1]));

        Do("click CanvasInterface/SpinButton");
        Spun(100);
        // A consonant the phrase lacks: the points stay, the wheel comes back and the letter panel
        // hides.
        Click(Missing(phrase).ToString());

        Assert.Equal(L("LetterError") + " '" + Missing(phrase) + "'", Board);
        Assert.Equal("Points: " + count * 200, Text("CanvasPanels/Points"));
        Assert.True(WheelShown);
        Assert.False(Active("PanelLetter"));
    }

    [Fact]
    public void AVowelCosts300PointsWhenThePlayerHasThem()
    {
        Start("ClassicGame");
        string phrase = Phrase();
        char consonant = Consonants(phrase)[0], vowel = Vowels(phrase)[0];
        Spun(500);
        Click(consonant.ToString());

        Click(vowel.ToString());

        Assert.Equal("'" + vowel + "' x" + Count(phrase, vowel), Board);
        // 500 per place less the vowel's 300, so 3 places give 1500 − 300 = 1200.
        Assert.Equal("Points: " + (Count(phrase, consonant) * 500 - 300), Text("CanvasPanels/Points"));
        Assert.False(Active("DialogInterface/DialogVowel"));
    }

    [Fact]
    public void WithFewPointsAVowelIsBoughtWithCoinsInItsDialog()
    {
        Start("ClassicGame", coins: 10);
        string phrase = Phrase();
        string vowels = Vowels(phrase);
        // 20 per place keeps the points under the 300 a vowel costs, so the vowel goes to the coin
        // dialog.
        Spun(20);
        Click(Consonants(phrase)[0].ToString());

        Click(vowels[0].ToString());
        Assert.True(Active("DialogInterface/DialogVowel"));
        Assert.False(Touchable("CanvasInterface/SolveButton"));
        // Escape closes the dialog and gives the solve button back.
        Do("key Escape");
        Assert.False(Active("DialogInterface/DialogVowel"));
        Assert.True(Touchable("CanvasInterface/SolveButton"));

        Click(vowels[0].ToString());
        Do("click DialogInterface/DialogVowel/BuyButton");
        Assert.Equal("'" + vowels[0] + "' x" + Count(phrase, vowels[0]), Board);
        Assert.Equal("Coins: 0", Text("CanvasPanels/Coins"));
        Assert.Equal(0, new Statistic(Saved).CoinsToSpend);
        Assert.False(Active("DialogInterface/DialogVowel"));

        // A second vowel, now with 0 coins, only shows the empty-coins text, which is gone after
        // 2.1 s.
        Click("A" == vowels[0].ToString() ? "E" : "A");
        Do("click DialogInterface/DialogVowel/BuyButton");
        Assert.True(Active("CanvasInterface/CoinsEmptyText"));
        Do("wait 2.1");
        Assert.False(Active("CanvasInterface/CoinsEmptyText"));
    }

    [Fact]
    public void AHintOpensAHiddenConsonantFor10Coins()
    {
        Start("ClassicGame", coins: 15);
        string phrase = Phrase();
        Spun(200);

        Do("click CanvasInterface/HintButton");

        char opened = Consonants(phrase).First(c => Text("PhraseBoard").Contains(c));
        Assert.Equal("'" + opened + "' x" + Count(phrase, opened), Board);
        // 15 coins less the hint's 10 leave 5, both on screen and in the saved state.
        Assert.Equal("Coins: 5", Text("CanvasPanels/Coins"));
        Assert.Equal(5, new Statistic(Saved).CoinsToSpend);
        Assert.Equal(100, Social.Reported[GPGSIds.achievement_little_help]);
    }

    [Fact]
    public void ARightAnswerWinsTheRoundAndSavesIt()
    {
        Start("ClassicGame", won: 2, points: 1000, record: 300);
        string phrase = Phrase();
        char consonant = Consonants(phrase)[0];
        Spun(100);
        Click(consonant.ToString());
        string points = Text("CanvasPanels/Points");

        Do("click CanvasInterface/SolveButton");
        // Only the letters still hidden are typed: the picked consonant's places are already open,
        // and Type skips spaces.
        Type(phrase.Replace(consonant.ToString(), ""));
        Do("click CanvasInterface/YesSolveButton");

        Assert.Equal(L("WinText"), Board);
        Assert.Equal(string.Join(" ", phrase.ToCharArray()), Text("PhraseBoard"));
        Do("wait 2.5");
        Assert.Equal("Statistic", Engine.Scene);
        Assert.Equal("3", Text("ResultPanel/WonNumber"));
        int round = Count(phrase, consonant) * 100;
        Assert.Equal("Points: " + round, points);
        // The round's points join the 1000 saved before, and the wins go from 2 to 3. The record
        // becomes the larger of 300 and this round.
        Assert.Equal((1000 + round).ToString(), Text("ResultPanel/PointsNumber"));
        Assert.Equal(System.Math.Max(300, round), Saved.RecordRound);
    }

    [Fact]
    public void AWrongAnswerBringsTheWheelBackAndTypedLettersComeOff()
    {
        Start("ClassicGame");
        string phrase = Phrase();
        string hidden = Text("PhraseBoard");
        Spun(200);

        Do("click CanvasInterface/SolveButton");
        Click("Z");
        Click("Q");
        Do("click CanvasInterface/BackSolveButton");
        // Letters fill the hidden places from the start, and Back takes the last one off, leaving
        // "Z _".
        Assert.StartsWith("Z _", Text("PhraseBoard"));
        Do("click CanvasInterface/CancelSolveButton");
        Assert.Equal(hidden, Text("PhraseBoard"));
        Assert.True(Active("CanvasInterface/SolveButton"));
        Assert.False(Active("CanvasInterface/YesSolveButton"));

        Do("click CanvasInterface/SolveButton");
        Type(new string('Z', phrase.Length));
        Do("click CanvasInterface/YesSolveButton");

        // After the wrong answer, the typed letters come off and the board shows the hidden phrase
        // again.
        Assert.Equal(L("AnswerError"), Board);
        Assert.Equal(hidden, Text("PhraseBoard"));
        Assert.True(WheelShown);
        Assert.False(Active("CanvasInterface/YesSolveButton"));
    }

    [Fact]
    public void WhenTheLastConsonantIsOpenedTheSpinButtonIsOff()
    {
        Start("ClassicGame");
        string phrase = Phrase();

        foreach (char consonant in Consonants(phrase))
        {
            Spun(200);
            Click(consonant.ToString());
        }

        Assert.EndsWith(" " + L("ConsonantEnd"), Board);
        Assert.False(Touchable("CanvasInterface/SpinButton"));
        // Only vowel places stay hidden, counted with repeats, so "BANANA" would leave 3.
        Assert.Equal(phrase.Count(c => "AEIOU".Contains(c)), Text("PhraseBoard").Count(c => c == '_'));
    }
}
