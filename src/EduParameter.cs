/*
 * Static tuning values for gold growth, level-up costs, the rating level, buoy speed and offline
 * earnings, declared as fields so they can be reassigned.
 */
using UnityEngine;

public static class EduParameter {

    public static double BaseGoldExp = 0.05f;
    public static double GoldExpCF = 0.62f;
    public static double LevelUpBaseGold = 500;
    public static double LevelUpGoldCF = 1.6f;
    public static double LevelUpAdGoldCF = 5;
    public static int RateUSLevel = 60;
    public static double BuoySpeedCF = 128;
    public static float OfflineCF = 0.6f;
}
