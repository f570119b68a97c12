/*
 * Checks saved data, the state filter of GameState and the world-shop price check against the
 * running game. Tests either set PlayerData fields or write the prefs file before Start. They then
 * drive SaveAndLoad and the menu with Do commands and read values back after Restart, so each one
 * is seen after a save and reload.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the menu rests on: saved data, the game state's accepted states, the world shop's price check.</summary>
public class SaveStateShopTests : GameTest
{

    [Fact]
    public void Load_MissingKeysKeepValues_FlagsStoredFalse_SavedValuesReadBack()
    {
        // These values are set before loading; with no saved keys for them, loading must leave
        // them as they were.
        PlayerData._bestscore = 77;
        PlayerData._coins = 55;
        PlayerData.selectedBg = 1;
        PlayerData.Vibrate_isOn = false;
        PlayerData.map_array = new[] { 0, 0, 10000, 10000 };
        Start();
        Assert.Equal(77, PlayerData._bestscore);
        Assert.Equal(55, PlayerData._coins);
        Assert.Equal(1, PlayerData.selectedBg);
        Assert.False(PlayerData.Vibrate_isOn);
        Assert.Equal(new[] { 0, 0, 10000, 10000 }, PlayerData.map_array);
        // The three flags are stored as the string "false", not as a missing key.
        foreach (string flag in new[] { "Rateus", "FBLikeUs", "FollowGPlus" }) Assert.Equal("false", PlayerPrefs.GetString(flag));
        Assert.Equal("false", PlayerData.rateus);
        Assert.Equal("false", PlayerData.fblike);

        PlayerData._bestscore = 1234;
        PlayerData._coins = 4321;
        PlayerData.newuser = 1;
        PlayerData.Vibrate_isOn = true;
        PlayerData.selectedBg = 3;
        PlayerData.map_array = new[] { 0, 10000, 0, 0 };
        PlayerData.laser_powerup_stat = 2;
        PlayerData.achievementstat[7] = 1;
        // Rateus is written straight to prefs, so the "true" read back after Restart comes from
        // the pref.
        PlayerPrefs.SetString("Rateus", "true");
        Do("call SaveAndLoad.saveData");
        Restart();
        Assert.Equal(1234, PlayerData._bestscore);
        Assert.Equal(4321, PlayerData._coins);
        Assert.Equal(1, PlayerData.newuser);
        Assert.True(PlayerData.Vibrate_isOn);
        Assert.Equal(3, PlayerData.selectedBg);
        Assert.Equal(new[] { 0, 10000, 0, 0 }, PlayerData.map_array);
        Assert.Equal(2, PlayerData.laser_powerup_stat);
        Assert.Equal(1, PlayerData.achievementstat[7]);
        Assert.Equal("true", PlayerData.rateus);
        NoErrors();
    }

    [Fact]
    public void ResetData_KeepsCoins_PutsTheRestBackToStartingValues_AndSavesThem()
    {
        // One key per line as name, type and value separated by tabs; arrays are comma-separated
        // strings, here 32 achievement entries set to 1.
        File.WriteAllText(prefsFile, "newuser\tint\t1\nbestscore\tint\t800\ncoins\tint\t600\nvibrateIsOn\tint\t0\nselectedBg\tint\t0\n" +
            "map_array\tstring\t0,0,0,10000\nfreeze_powerup_stat\tint\t3\nachievementstat\tstring\t" + string.Join(",", Enumerable.Repeat(1, 32)) + "\n");
        Start();
        Assert.Equal(800, PlayerData._bestscore);
        // After resetData and a reload, coins stay at 600 and every other value returns to its
        // starting value.
        Do("call SaveAndLoad.resetData");
        Restart();
        Assert.Equal(600, PlayerData._coins);
        Assert.Equal(0, PlayerData._bestscore);
        Assert.Equal(0, PlayerData.newuser);
        Assert.True(PlayerData.Vibrate_isOn);
        Assert.Equal(2, PlayerData.selectedBg);
        // A map_array entry holds a world's price, and a bought world holds 0.
        Assert.Equal(new[] { 0, 10000, 10000, 10000 }, PlayerData.map_array);
        Assert.Equal(0, PlayerData.freeze_powerup_stat);
        Assert.All(PlayerData.achievementstat, s => Assert.Equal(0, s));
        NoErrors();
    }

    [Fact]
    public void ChangeState_TakesOnlyLoopIdlePauseCounterInit_PauseStopsTime()
    {
        Start();
        GameState game = Find<GameState>();
        // Each accepted state is taken. After that, every other name, including the empty string
        // and "Loop" in different case, leaves the state unchanged.
        foreach (string s in new[] { "loop", "idle", "counter", "init" })
        {
            game.changeState("test", s);
            Assert.Equal(s, game.state);
            foreach (string other in new[] { "gameover", "menu", "restart", "stateprogress", "", "Loop" })
            {
                game.changeState("test", other);
                Assert.Equal(s, game.state);
            }
        }
        Assert.Equal(1f, Time.timeScale);
        game.changeState("test", "pause");
        Assert.Equal("pause", game.state);
        // In pause, Time.time does not advance over a 1 s wait.
        float at = Time.time;
        Wait(1f);
        Assert.Equal(at, Time.time);
        NoErrors();
    }

    [Fact]
    public void WorldPrice_JustBelowIsRefused_AtThePriceBuys()
    {
        Start(returning: true);
        Wait(3.5f);
        Do("tap WorldTab");
        // 9999 is one coin short of the 10000 price: coins and the world entry stay the same, and
        // the panel explains why.
        PlayerData._coins = 9999;
        Do("tap World2");
        Wait(0.5f);
        Assert.Equal(9999, PlayerData._coins);
        Assert.Equal(10000, PlayerData.map_array[1]);
        Assert.True(Showing("GenericPanel"));
        Assert.Equal("You dont have enough coins", Named("Comment1").GetComponent<Text>().text);
        NoErrors();

        // Exactly the price buys the second world: coins go to 0, its entry to 0, and it becomes
        // the selected background.
        PlayerData._coins = 10000;
        Do("tap World2");
        Assert.Equal(0, PlayerData._coins);
        Assert.Equal(0, PlayerData.map_array[1]);
        Assert.Equal(1, PlayerData.selectedBg);
        Assert.Equal("upgrade", Engine.SoundsPlayed.Last());
        NoErrors();
    }

    [Fact]
    public void FirstPlay_KeepsTheWorldBoughtAndTheSoundTurnedOffOnTheMenu()
    {
        File.WriteAllText(prefsFile, "newuser\tint\t1\ncoins\tint\t15000\nsoundIsOn\tint\t1\n");
        Start();
        Wait(3.5f);
        // Buys the world, turns sound off and starts play in one sequence.
        Do("tap WorldTab", "tap World2", "tap Sound", "tap Play");
        Wait(5.5f);
        Assert.Equal("loop", State);
        Shoot(20);
        Wait(1f);
        Assert.Equal(19, Find<BowController>().getArrowCount());
        // The arrow was shot but its sound never played, so the sound setting carried into play.
        Assert.DoesNotContain("arrow", Engine.SoundsPlayed);
        // 15000 - 10000 = 5000 after the purchase.
        Assert.Equal(5000, PlayerData._coins);
        Assert.Equal(1, PlayerData.selectedBg);
        Assert.Equal(0, PlayerData.map_array[1]);
        NoErrors();
    }
}
