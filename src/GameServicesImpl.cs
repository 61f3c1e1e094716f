/*
 * Each public method reports one achievement at 100 percent through Social.ReportProgress; the
 * callback does nothing with the result.
 */
using UnityEngine;

public class GameServicesImpl : MonoBehaviour
{
    public void BankruptAchiev()
    {
        UnlockAchievement(GPGSIds.achievement_bankrupt);
    }

    public void HintAchiev()
    {
        UnlockAchievement(GPGSIds.achievement_little_help);
    }

    public void GetGoldenAchiev()
    {
        UnlockAchievement(GPGSIds.achievement_golden_player);
    }

    private void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100.0f, (bool success) => { });
    }
}
