/*
 * Each test loads a scene with Play's Start, drives it with Do commands, then checks the board
 * text, saved PlayerPrefs keys or the last URL the Application opened. The spin test does not
 * hard-code where a spin stops. It reads the wheel's final angle and works out the expected
 * message with Sector and Message, so it holds for any stopping point.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The wheel's spin, the privacy dialog and the rate panel.
public class ScreensTests
{
    /// <summary>
    /// Each array lists one wheel's sector values by index, and Sector indexes them.
    /// </summary>
    private static readonly int[] Bronze = { 500, 400, 250, 300, 200, 150, 100, 50, 0, 200, 40, 300, 250, 500, 600, 1000, 300, 200, 70, 1 };
    private static readonly int[] Multi = { 50, 200, 150, 300, 2, 1500, 100, 20, 0, 200, 50, 300, 250, 500, 600, 1000, 20, 200, 700, 2500 };

    // The value under the pointer, as the wheel's sectors of 18 degrees lie from its angle.
    private static int Sector(int[] values)
    {
        float z = Engine.Find("Wheel").transform.eulerAngles.z;
        // There are 20 sectors of 18 degrees, and index 0 covers angles above 351 or up to 9. For
        // example, z = 27 gives (27 − 9) / 18 = 1 and stays 1, while z = 28 gives 1.05, which
        // rounds up to 2.
        return values[z > 351 || z <= 9 ? 0 : (int)System.Math.Ceiling((z - 9) / 18)];
    }

    /// <summary>
    /// This builds the text the board should show for a value. Only 1, 2, 5 and 10 get localized
    /// text; any other value is shown as its number.
    /// </summary>
    private static string Message(int value) => value switch
    {
        1 => L("SurpriseName"),
        2 => L("StopWheel"),
        5 or 10 => value + " " + L("SurpriseCoins"),
        _ => value.ToString(),
    };

    [Fact]
    public void SpinningTheWheelShowsTheValueItStopsOnFromThePlayersWheel()
    {
        Start("ClassicGame", points: 5000);
        Assert.Equal("wheel_bronze", Engine.Find("Wheel").GetComponent<SpriteRenderer>().sprite.name);
        Do("spin 300");
        Assert.Equal(Message(Sector(Bronze)), Board);
        // A nonzero angle shows the wheel actually turned, so the check above did not pass just
        // because the wheel was still at rest.
        Assert.NotEqual(0f, Engine.Find("Wheel").transform.eulerAngles.z);

        // Ten spins kept off bankrupt: this one is kept off too, and the count goes on.
        Start("ClassicGame", points: 5000);
        // The counter is set after Start so that this spin reads it. Sector returns a value, so
        // the next assert checks that the wheel did not stop on the Bronze sector holding 0.
        PlayerPrefs.SetInt("bankrupt_counter", 10);
        Do("spin 900");
        Assert.NotEqual(0, Sector(Bronze));
        Assert.Equal(11, PlayerPrefs.GetInt("bankrupt_counter"));

        Start("MultiGame");
        Assert.Equal("wheel_multi", Engine.Find("Wheel").GetComponent<SpriteRenderer>().sprite.name);
        Do("spin -200");
        Assert.Equal(Message(Sector(Multi)), Board);
    }

    [Fact]
    public void ThePrivacyChoiceIsSavedAndTheContentSwitches()
    {
        Start("Privacy");
        Do("click PrivacyDialog/PersonalizeButton");
        // The default of -1 keeps a choice that was never saved from passing as 0.
        Assert.Equal(1, PlayerPrefs.GetInt("cookies_policy", -1));
        Assert.Equal("Menu", Engine.Scene);

        Start("Privacy");
        Do("click PrivacyDialog/NonPersonalizeButton");
        // The non-personalized choice swaps the content text and the More button's label, and
        // hides the Personalize button.
        Assert.Equal(L("CookiesContentNon"), Text("CookiesContent"));
        Assert.Equal(L("NonPersonalizeBtnLink"), Text("PrivacyDialog/MoreButton/Text"));
        Assert.False(Active("PrivacyDialog/PersonalizeButton"));
        Do("click PrivacyDialog/MoreButton");
        Assert.Equal("http://apps.example/privacy_policy_and.html", Application.OpenedURLs.Last());
        Do("click PrivacyDialog/BackButton");
        Assert.Equal(L("CookiesContent"), Text("CookiesContent"));
        Assert.False(Active("PrivacyDialog/AgreeButton"));

        // Agreeing after the non-personalized choice saves 0 and leaves for the Menu scene.
        Do("click PrivacyDialog/NonPersonalizeButton", "click PrivacyDialog/AgreeButton");
        Assert.Equal(0, PlayerPrefs.GetInt("cookies_policy", -1));
        Assert.Equal("Menu", Engine.Scene);
    }

    [Fact]
    public void TheRatePanelOpensTheStoreAndSavesTheAnswer()
    {
        Start("Menu");
        // Rate, Later and Never each overwrite rate_app_status, with 1, 2 and 3 in turn.
        Do("click RatePanel/Panel/Rate");
        Assert.Equal("market://details?id=com.example.wheelofphrases", Application.OpenedURLs.Last());
        Assert.Equal(1, PlayerPrefs.GetInt("rate_app_status"));
        Do("click RatePanel/Panel/Later");
        Assert.Equal(2, PlayerPrefs.GetInt("rate_app_status"));
        Do("click RatePanel/Panel/Never");
        Assert.Equal(3, PlayerPrefs.GetInt("rate_app_status"));
    }
}
