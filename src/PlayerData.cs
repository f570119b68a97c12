/*
 * Keeps the player's settings, scores, coins, power-up stats and counters as static fields shared
 * across the game. Counters for one play, such as fruit hits by type, combos and power-up hits,
 * sit beside long-lived values such as the best score and the settings. resetPlayerdata clears
 * only the per-play set, so a caller can start a new round without losing the rest.
 */
using UnityEngine;
using UnityEngine.Events;


internal static class PlayerData {
    
    internal static string  fblike;
    internal static string rateus;
    /// <summary>
    /// resetPlayerdata leaves _Arrows, newuser, selectedBg and _coins unchanged, so they hold
    /// across rounds.
    /// </summary>
    internal static int _Arrows = 20;
    internal static bool Sounds_isOn = true;
    internal static bool Vibrate_isOn = true;

    internal static int newuser = 0;

    /// <summary>
    /// _currentSessionScore is cleared on each reset, while _bestscore is not.
    /// </summary>
    internal static int _bestscore = 0, _currentSessionScore = 0;
  
    internal static int _coins = 0, _currentSessionCoins = 0;
    internal static int selectedBg = 2;

    /// <summary>
    /// This array has the same starting values as GameData.map_array but is a separate array
    /// object, so writing to one leaves the other unchanged.
    /// </summary>
    internal static int[] map_array = { 0, 10000, 10000,10000 };

    internal static int inflator_powerup_stat = 0;
    internal static int laser_powerup_stat = 0;
    internal static int freeze_powerup_stat = 0;

    /// <summary>
    /// Five entries, and only the fourth starts non-zero, at 50.
    /// </summary>
    internal static int[] achievements = { 0,0,0,50,0 };
    internal static int inflator_duration = 5;
    internal static int freeze_duration = 5;
    internal static int laser_duration = 5;
    internal static int tomato_duration = 5;
    internal static int Apple = 0;
    internal static int Banana = 0;
    internal static int Cocunut = 0;
    internal static int Dragonfruit = 0;
    internal static int Kewi = 0;
    internal static int Orange = 0;
    internal static int Pineapple = 0;
    internal static int Watermelon = 0;
    internal static int totalFruitHitinaGamePlay = 0;
    //Achievemnet Nugdet stat
    internal static int totalhitfruit = 0;
    internal static int fruitCombo2X = 0;
    internal static int fruitCombo3X = 0;
    internal static int fruitCombo4X = 0;
    internal static int fruitCombo5X = 0;
    internal static int watermelon2XsingleArrow = 0;
    internal static int coconut2XsingleArrow = 0;
    internal static int hitfreeze = 0;
    internal static int hitarrow = 0;
    internal static int hitlaser = 0;
    /// <summary>
    /// Every hit counter from totalhitfruit to hitinflator is cleared by resetPlayerdata.
    /// </summary>
    internal static int hittime = 0;
    internal static int hittomoto = 0;
    internal static int hitinflator = 0;


    /// <summary>
    /// Both arrays hold 32 ints that start at zero, and resetPlayerdata does not clear either one.
    /// </summary>
    internal static int[] achievementstat = new int[32];
    internal static int[] achievementTempstat = new int[32];

    /// <summary>
    /// Clears the session score, the session coins and the fruit and hit counters. _bestscore,
    /// sound and vibrate settings, power-up stats, durations and the achievement arrays keep their
    /// values.
    /// </summary>
    internal static void resetPlayerdata(){
        _currentSessionScore = 0;
        _currentSessionCoins = 0;
        Apple = 0;
        Banana = 0;
        Cocunut = 0;
        Dragonfruit = 0;
        Kewi = 0;
        Orange = 0;
        Pineapple = 0;
        Watermelon = 0;
        totalFruitHitinaGamePlay = 0;
        totalhitfruit = 0;
        fruitCombo2X = 0;
        fruitCombo3X = 0;
        fruitCombo4X = 0;
        fruitCombo5X = 0;
        watermelon2XsingleArrow = 0;
        coconut2XsingleArrow = 0;
        hitfreeze = 0;
        hitarrow = 0;
        hitlaser = 0;
        hittime = 0;
        hittomoto = 0;
        hitinflator = 0;
    }
}
