/*
 * Holds static gameplay settings and flags that any code in the assembly can read or overwrite:
 * arrow speeds, launch force and gravity per level, render and UI layer names, prefab folder names
 * and power-up state. Every member has an initializer, so each value exists from first access with
 * no setup call.
 */
using UnityEngine;
using UnityEngine.UI;


internal static class GameData {
    internal static int fruithitpoints = 50;
    internal static bool freezeMode = false;

    internal static string fruitsRenderLayer = "Default";
    internal static float fruits3Dposition = 300f;
    internal static int sortingorder = 1;
    internal static int maximumExtratimeUse_no = 1000000;

    internal static string UILayer = "UIPOPUP";
    internal static string confirmpopup = "confirmpopup";


    internal static string path_bow = "BowPrefab/";
    internal static string bow_name = string.Empty;

    internal static string path_arrow = "ArrowPrefab/";
    internal static string arrow_name = string.Empty;

    internal static float transparency_of_blackScreens = 0.7f;

    internal static float fading_blackScreenTime = 0.5f;

    /// <summary>
    /// Eight entries with the last value repeated, so index 6 and index 7 both give 150.
    /// </summary>
    internal static int[] gameProgress = {5,30,45,60,90,120,150,150 };
    internal static float ArrowSpeed = 9;
    /// <summary>
    /// ArrowSpeed starts equal to this normal speed of 9; the freeze-mode value of 16 is kept
    /// separately beside it.
    /// </summary>
    internal static float Arrow_normalSpeed = 9;
    internal static float Arrow_FreezeModeSpeed =16;
    internal static float forcex = 25.5f;
    internal static int forceY = 3200;
    internal static float startY = -6;
    internal static int gravityscale = 45;
    internal static string[] bow_names = {"BOW_default","BOW_egypt", "BOW_zengarden", "BOW_nativeAmerican"};
    /// <summary>
    /// Parallel to gravityInLevel, five entries each, so index i pairs a force with a gravity; for
    /// example, index 2 gives force 4200 with gravity 70. forceY and gravityscale start at the
    /// index 0 pair, 3200 and 45.
    /// </summary>
    internal static int[] forceYInLevel = { 3200, 3500, 4200, 4800 , 5000 };
    internal static int[] gravityInLevel = {45,50,70, 90, 90};
    internal static bool isPowerUpeffectOn = false;
    internal static bool isLaserFruitOnScreen = false;
    internal static bool isLaserEffectOn = false;
    internal static int noOfPowerFruitsInGame = 0;
   

    internal static int extendedTime = 0;

    internal static int[] map_array = { 0, 10000,10000,10000 };

    internal static void initGamedata(){
    
    }
    internal static void resetgamedata(){
        
    }

}
