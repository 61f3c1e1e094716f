/// <summary>
/// Groups the string identifiers for achievements and one leaderboard as compile-time constants, so
/// callers refer to fields instead of repeating literals. The leaderboard entry sits among the
/// achievement entries despite the heading. Because these are const, their values are copied into
/// calling code when it compiles, so changing one means recompiling every user.
/// </summary>
public static class GPGSIds
{
    //Achievements
    public const string achievement_money_shot = "ACHIEVEMENT_MONEY_SHOT_ID";
    public const string leaderboard_single_classic_game = "LEADERBOARD_SINGLE_CLASSIC_GAME_ID";
    public const string achievement_golden_player = "ACHIEVEMENT_GOLDEN_PLAYER_ID";
    public const string achievement_professional = "ACHIEVEMENT_PROFESSIONAL_ID";
    public const string achievement_rich = "ACHIEVEMENT_RICH_ID";
    public const string achievement_sociable = "ACHIEVEMENT_SOCIABLE_ID";
    public const string achievement_little_help = "ACHIEVEMENT_LITTLE_HELP_ID";
    public const string achievement_beginner = "ACHIEVEMENT_BEGINNER_ID";
    public const string achievement_expert = "ACHIEVEMENT_EXPERT_ID";
    public const string achievement_bankrupt = "ACHIEVEMENT_BANKRUPT_ID";
    public const string achievement_welcome_to_game = "ACHIEVEMENT_WELCOME_TO_GAME_ID";
    public const string achievement_millionaire = "ACHIEVEMENT_MILLIONAIRE_ID";
    public const string achievement_intermediate = "ACHIEVEMENT_INTERMEDIATE_ID";
    
}
