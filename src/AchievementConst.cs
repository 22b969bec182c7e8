/// <summary>
/// Defines integer identifiers for twelve achievements plus unlock thresholds for achievements 3
/// through 11.
/// </summary>
public class AchievementConst
{
    /// <summary>
    /// Each identifier equals its own suffix; const values are compiled into calling code, so
    /// changing one requires rebuilding its callers.
    /// </summary>
    public const int ACHIEVEMENT_NO_1 = 1;
    public const int ACHIEVEMENT_NO_2 = 2;
    public const int ACHIEVEMENT_NO_3 = 3;
    public const int ACHIEVEMENT_NO_4 = 4;
    public const int ACHIEVEMENT_NO_5 = 5;
    public const int ACHIEVEMENT_NO_6 = 6;
    public const int ACHIEVEMENT_NO_7 = 7;
    public const int ACHIEVEMENT_NO_8 = 8;
    public const int ACHIEVEMENT_NO_9 = 9;
    public const int ACHIEVEMENT_NO_10 = 10;
    public const int ACHIEVEMENT_NO_11 = 11;
    public const int ACHIEVEMENT_NO_12 = 12;

    /// <summary>
    /// Each threshold pairs with the identifier of the same number; achievements 1, 2 and 12 have
    /// none here.
    /// </summary>
    public const int ACHIEVEMENT_NO_3_UNLOCK_VALUE = 7;
    public const int ACHIEVEMENT_NO_4_UNLOCK_VALUE = 14;
    public const int ACHIEVEMENT_NO_5_UNLOCK_VALUE = 10000;
    public const int ACHIEVEMENT_NO_6_UNLOCK_VALUE = 1000000;
    public const int ACHIEVEMENT_NO_7_UNLOCK_VALUE = 48;
    public const int ACHIEVEMENT_NO_8_UNLOCK_VALUE = 72;
    public const int ACHIEVEMENT_NO_9_UNLOCK_VALUE = 10000000;
    public const int ACHIEVEMENT_NO_10_UNLOCK_VALUE = 25000000;
    public const int ACHIEVEMENT_NO_11_UNLOCK_VALUE = 300;
}
