/*
 * Keeps one static folder prefix, ending in a slash, for game-start counter prefabs.
 */
using UnityEngine;

public static class PrefabPath
{
    //prefabs
    public static string gamestartercounterpath="Prefabs/GameCounterPrafabs/";
}
