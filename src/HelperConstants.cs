public static class HelperConstants
{
    // The four single-player wheels, index 0 to 3, in the order of Wheel's wheelValues0-3.
    public static readonly string[] StagesNames = { "Standard", "Bronze", "Silver", "Golden" };

    // Total single-player points that reach each wheel.
    public static readonly int[] Stages = { 0, 5000, 20000, 50000 };

    // Coins that unlock each wheel.
    public static readonly int[] CoinsUnlock = { 0, 50, 100, 200 };

    // Sprite names under Resources/Wheels/<Dict>/.
    public static readonly string[] StagesFiles = { "wheel_standard", "wheel_bronze", "wheel_silver", "wheel_golden" };
}
