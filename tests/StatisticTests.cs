/*
 * Each test starts the Statistic scene with given coins and progress, then checks the panel texts,
 * which objects are active or touchable, and the values Statistic reads back from Saved. Unlocking
 * goes through a confirm dialog that either spends coins and opens the next wheel, or closes and
 * shows a short notice when coins fall short.
 */
using UnityEngine;
using Xunit;
using static Play;

// The Statistic screen: the saved progress, the wheels to unlock, the shop.
public class StatisticTests
{
    [Fact]
    public void ShowsTheSavedProgressAndLocksTheWheelsAboveTheCurrentOne()
    {
        Start("Statistic", coins: 40, points: 12345, won: 3, record: 900);

        Assert.Equal("3", Text("ResultPanel/WonNumber"));
        Assert.Equal("12 345", Text("ResultPanel/PointsNumber"));
        Assert.Equal("900", Text("ResultPanel/RoundRecord"));
        Assert.Equal("40", Text("ResultPanel/CoinsNumber"));
        Assert.False(Active("WheelPanel/BronzeWheelPanel/UnlockPoints"));
        // 12345 points are 7655 short of 20000 for Silver and 37655 short of 50000 for Golden.
        // From five digits the gap is grouped by thousands.
        Assert.Equal(L("MoreNeededPoints") + " 7655", Text("WheelPanel/SilverWheelPanel/UnlockPoints"));
        Assert.Equal(L("MoreNeededPoints") + " 37 655", Text("WheelPanel/GoldenWheelPanel/UnlockPoints"));
        // Only the wheel just above the current one can be unlocked. Golden's button stays hidden
        // until Silver is open.
        Assert.True(Touchable("WheelPanel/SilverWheelPanel/UnlockButton"));
        Assert.False(Active("WheelPanel/GoldenWheelPanel/UnlockButton"));
    }

    [Fact]
    public void UnlockingSpendsTheCoinsAndOpensTheNextWheelUpToTheGoldenOne()
    {
        Start("Statistic", coins: 300, points: 12345);

        Do("click WheelPanel/SilverWheelPanel/UnlockButton");
        Assert.Equal("Silver", Text("DialogUnlock/DialogUnlockTitle"));
        // Silver costs 100, taking coins from 300 to 200. Golden then costs the remaining 200,
        // which leaves 0.
        Assert.Equal("100", Text("DialogUnlock/DialogUnlockButton/CoinTxt"));
        Do("click DialogUnlock/DialogUnlockButton");

        Assert.Equal("200", Text("ResultPanel/CoinsNumber"));
        Assert.False(Active("WheelPanel/SilverWheelPanel/UnlockPoints"));
        Do("click WheelPanel/GoldenWheelPanel/UnlockButton", "click DialogUnlock/DialogUnlockButton");

        Assert.Equal("0", Text("ResultPanel/CoinsNumber"));
        Assert.False(Active("WheelPanel/GoldenWheelPanel/UnlockPoints"));
        // Unlocking Golden makes the saved current wheel 3 and reports the golden player
        // achievement as 100.
        Assert.Equal(3, new Statistic(Saved).CurrentWheel);
        Assert.Equal(100, Social.Reported[GPGSIds.achievement_golden_player]);
    }

    [Fact]
    public void WithTooFewCoinsTheWheelStaysLockedAndANoticeShowsFor2Seconds()
    {
        Start("Statistic", coins: 49);

        // With 49 coins the Bronze unlock is refused.
        Do("click WheelPanel/BronzeWheelPanel/UnlockButton", "click DialogUnlock/DialogUnlockButton");

        Assert.False(Active("DialogUnlock"));
        Assert.True(Active("StatisticCanvas/CoinsEmptyText"));
        Assert.True(Active("WheelPanel/BronzeWheelPanel/UnlockPoints"));
        // The refused unlock spends nothing, so the saved coins stay at 49.
        Assert.Equal(49, new Statistic(Saved).CoinsToSpend);
        // 2.1 seconds is just past the notice's 2 seconds.
        Do("wait 2.1");
        Assert.False(Active("StatisticCanvas/CoinsEmptyText"));
    }

    [Fact]
    public void EscapeClosesAnOpenDialogElseGoesToTheMenu()
    {
        Start("Statistic");
        Do("click StatisticCanvas/ShopButton");
        Assert.True(Active("DialogShop"));
        // While the shop is open, the Back button behind it cannot be touched.
        Assert.False(Touchable("StatisticCanvas/BackButton"));
        Do("key Escape");
        Assert.False(Active("DialogShop"));

        // Escape closes the open dialog first and stays in Statistic. Only an Escape with no
        // dialog open goes to the Menu.
        Do("click WheelPanel/BronzeWheelPanel/UnlockButton", "key Escape");
        Assert.False(Active("DialogUnlock"));
        Assert.Equal("Statistic", Engine.Scene);

        Do("key Escape");
        Assert.Equal("Menu", Engine.Scene);
        Start("Statistic");
        // Closing the shop makes the Back button usable again.
        Do("click StatisticCanvas/ShopButton", "click DialogShop/CloseButton", "click StatisticCanvas/BackButton");
        Assert.Equal("Menu", Engine.Scene);
    }
}
