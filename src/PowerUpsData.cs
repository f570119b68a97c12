/*
 * Holds static, process-wide tuning tables for power-ups and a few mutable counters, read by index
 * with no bounds checks of its own.
 */
using UnityEngine;

/// <summary>
/// These are static tuning tables, indexed by a power-up's level, from 0 to 3.
/// </summary>
public sealed class PowerUpsData
{
    /// <summary>
    /// Shared mutable counters. Being static, they keep their values across scenes until changed.
    /// _deflector starts at 2 and the others at 0.
    /// </summary>
    public static int _score = 0;
    public static int _coins = 0;
    public static int _deflector = 2;
    public static int _time = 0;

    public static int[] map_array = new int[] { 0, 10000, 10000, 10000 };

    /// <summary>
    /// Four entries per table match levels 0 to 3. deflectorr_powerup has a fifth, so index 4 is
    /// valid only there.
    /// </summary>
    public static int[] inflator_powerup = new int[] { 1500, 3000, 5000, 5000 };
    public static int[] deflectorr_powerup = new int[] { 1500, 1500, 1500, 1500, 1500 };
    public static int[] laser_powerup_ = new int[] { 1500, 3000, 5000, 5000 };
    public static int[] arjuna_powerup = new int[] { 1500, 3000, 5000, 5000 };
    public static int[] freeze_powerup = new int[] { 1500, 3000, 5000,5000 };
    public static int[] time_powerup = new int[] { 1500, 3000, 5000,5000 };

    /// <summary>
    /// Values rise with level; for example, inflator duration goes 4, 6, 8, 10. The pack tables
    /// stay at 3 on every level.
    /// </summary>
    public static int[] inflator_powerup_duration = new int[] { 4,6, 8, 10 };
    public static int[] freeze_powerup_duaration = new int[] { 5, 7, 9, 12 };
    public static int[] laser_powerup__duration = new int[] { 5, 7, 9, 12 };
    public static int[] time_powerup__duration = new int[] { 5, 10, 15, 20 };
    public static int[] deflectorr_powerup_pack = new int[] { 3,3, 3, 3 };
    public static int[] arjuna_powerup_pack = new int[] { 3, 3, 3, 3 };
    
}
