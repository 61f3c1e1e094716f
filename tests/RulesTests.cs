/*
 * Data rows check two rules: how a points total is printed, and which wheel Statistic reports as
 * current from a State's points and unlocked wheel.
 */
using Xunit;

public class RulesTests
{
    [Theory]
    [InlineData(1234, "1234")]
    [InlineData(12345, "12 345")]
    [InlineData(123456, "123 456")]
    public void PointsAreGroupedByThousandsFromFiveDigits(int points, string shown)
    {
        Assert.Equal(shown, HelperFunction.ChangePointsToString(points));
    }

    [Theory]
    [InlineData(4999, 0, 0)]
    [InlineData(5000, 0, 1)]
    [InlineData(0, 2, 2)]
    [InlineData(20000, 1, 2)]
    public void TheCurrentWheelIsReachedByPointsOrUnlockedWithCoins(int points, int unlocked, int wheel)
    {
        var state = new State { TotalSinglePoints = points, UnlockedWheel = unlocked };
        Assert.Equal(wheel, new Statistic(state).CurrentWheel);
    }
}
