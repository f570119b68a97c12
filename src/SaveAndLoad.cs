using UnityEngine;

/// <summary>
/// Keeps PlayerData between runs through PlayerPrefs. A key that was never saved leaves the value
/// PlayerData starts with.
/// </summary>
public class SaveAndLoad : Persistent<SaveAndLoad>
{
    bool loaded;

    /// <summary>
    /// Reads the saved data on the first call of a run only: GameLoop calls it again at the first
    /// Play, and a second read would undo what the player changed on the menu.
    /// </summary>
    public void loadData()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;
        PlayerData._bestscore = PlayerPrefs.GetInt("bestscore", PlayerData._bestscore);
        PlayerData._coins = PlayerPrefs.GetInt("coins", PlayerData._coins);
        PlayerData.newuser = PlayerPrefs.GetInt("newuser", PlayerData.newuser);
        PlayerData.Sounds_isOn = PlayerPrefs.GetInt("soundIsOn", PlayerData.Sounds_isOn ? 1 : 0) == 1;
        // Same key and meaning as Vibrate_toggle: 1 is on.
        PlayerData.Vibrate_isOn = PlayerPrefs.GetInt("vibrateIsOn", PlayerData.Vibrate_isOn ? 1 : 0) == 1;
        PlayerData.selectedBg = PlayerPrefs.GetInt("selectedBg", PlayerData.selectedBg);
        PlayerData.map_array = loadArray("map_array", PlayerData.map_array);
        PlayerData.inflator_powerup_stat = PlayerPrefs.GetInt("inflator_powerup_stat", PlayerData.inflator_powerup_stat);
        PlayerData.laser_powerup_stat = PlayerPrefs.GetInt("laser_powerup_stat", PlayerData.laser_powerup_stat);
        PlayerData.freeze_powerup_stat = PlayerPrefs.GetInt("freeze_powerup_stat", PlayerData.freeze_powerup_stat);
        PlayerData.achievementstat = loadArray("achievementstat", PlayerData.achievementstat);

        // Menu compares these flags with "false", so a first run stores that value.
        foreach (string flag in new string[] { "Rateus", "FBLikeUs", "FollowGPlus" })
        {
            if (!PlayerPrefs.HasKey(flag))
            {
                PlayerPrefs.SetString(flag, "false");
            }
        }
        PlayerData.rateus = PlayerPrefs.GetString("Rateus");
        PlayerData.fblike = PlayerPrefs.GetString("FBLikeUs");
    }

    public void saveData()
    {
        PlayerPrefs.SetInt("bestscore", PlayerData._bestscore);
        PlayerPrefs.SetInt("coins", PlayerData._coins);
        PlayerPrefs.SetInt("newuser", PlayerData.newuser);
        PlayerPrefs.SetInt("soundIsOn", PlayerData.Sounds_isOn ? 1 : 0);
        PlayerPrefs.SetInt("vibrateIsOn", PlayerData.Vibrate_isOn ? 1 : 0);
        PlayerPrefs.SetInt("selectedBg", PlayerData.selectedBg);
        PlayerPrefs.SetString("map_array", string.Join(",", PlayerData.map_array));
        PlayerPrefs.SetInt("inflator_powerup_stat", PlayerData.inflator_powerup_stat);
        PlayerPrefs.SetInt("laser_powerup_stat", PlayerData.laser_powerup_stat);
        PlayerPrefs.SetInt("freeze_powerup_stat", PlayerData.freeze_powerup_stat);
        PlayerPrefs.SetString("achievementstat", string.Join(",", PlayerData.achievementstat));
    }

    /// <summary>
    /// Only the saved value changes: this run's PlayerData.newuser stays, so Menu.loadLoop still
    /// closes the tutorial that was just shown, and the next start skips it.
    /// </summary>
    public void savenewuser()
    {
        PlayerPrefs.SetInt("newuser", 1);
    }

    /// <summary>
    /// Puts the saved progress back to PlayerData's starting values; coins are kept.
    /// </summary>
    public void resetData()
    {
        PlayerData._bestscore = 0;
        PlayerData.newuser = 0;
        PlayerData.Sounds_isOn = true;
        PlayerData.Vibrate_isOn = true;
        PlayerData.selectedBg = 2;
        PlayerData.map_array = new int[] { 0, 10000, 10000, 10000 };
        PlayerData.inflator_powerup_stat = 0;
        PlayerData.laser_powerup_stat = 0;
        PlayerData.freeze_powerup_stat = 0;
        PlayerData.achievementstat = new int[32];
        saveData();
    }

    int[] loadArray(string key, int[] current)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return current;
        }
        return System.Array.ConvertAll(PlayerPrefs.GetString(key).Split(','), int.Parse);
    }
}
