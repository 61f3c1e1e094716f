/// <summary>
/// A read-only view over a State. CoinsToSpend is coins gained minus coins spent. CurrentWheel
/// takes the highest stage whose points threshold the total reaches, or UnlockedWheel when that is
/// higher, capped at 3: 25000 points with nothing unlocked gives 2, Silver.
/// </summary>
public class Statistic
{
    private readonly State state;

    public Statistic(State state)
    {
        this.state = state;
    }

    public int CoinsToSpend => state.CoinsGained - state.CoinsSpent;
    public int WonSingleGames => state.WonSingleGames;
    public int TotalSinglePoints => state.TotalSinglePoints;
    public int RecordRound => state.RecordRound;

    // The best wheel the player has: reached with points, or unlocked with coins.
    public int CurrentWheel
    {
        get
        {
            int wheel = state.UnlockedWheel;
            for (int i = 0; i < HelperConstants.Stages.Length; i++)
            {
                if (TotalSinglePoints >= HelperConstants.Stages[i] && i > wheel)
                {
                    wheel = i;
                }
            }
            return System.Math.Min(wheel, HelperConstants.Stages.Length - 1);
        }
    }
}
