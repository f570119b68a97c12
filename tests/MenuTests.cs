/*
 * Drives the menu through scripted taps, waits and back presses, then checks what shows on screen,
 * the saved preferences, the static PlayerData values, the ad and analytics flags, the opened URLs
 * and the played sounds. Seed writes tab-separated name, type and value lines to the preferences
 * file before Start, so the game loads them on its first frame. Most tests bring the menu up with
 * MenuUp; those that call Restart check what carries into a second run, such as the tutorial state
 * and the vibrate choice. Each test ends with NoErrors.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, played with the example's commands from its start.</summary>
public class MenuTests : GameTest
{
    /// <summary>A later run: the game's statics start afresh, the saved data stays.</summary>

    void Seed(params string[] lines) { File.WriteAllText(prefsFile, string.Join("\n", lines) + "\n"); }

    /// <summary>
    /// Reads the first Text on the named object or any of its children, so for a button it returns
    /// the label's text.
    /// </summary>
    static string TextOf(string name) { return Named(name).GetComponentInChildren<Text>().text; }

    /// <summary>
    /// The Image colour's alpha shows how far a fade panel or dimmer has gone, from 0 (clear) to 1
    /// (opaque).
    /// </summary>
    static float Alpha(string name) { return Named(name).GetComponent<Image>().color.a; }

    /// <summary>The tutorial frame on screen, by its sprite, or null.</summary>
    static string FrameShown()
    {
        // A frame counts only if it is active and on screen, so a page still sliding in from off
        // screen or parked inactive is not reported; FirstOrDefault yields null when none match.
        GameObject f = Engine.Objects.FirstOrDefault(o => o.name == "TutorialFrame" && o.activeInHierarchy && Player.OnScreen(o));
        // The sprite name, such as "tutorial1", identifies the page; the null-conditional turns
        // "no frame" into a null result.
        return f?.GetComponent<Image>().overrideSprite.name;
    }

    /// <summary>
    /// The 3.5 s matches the start-up timeline in the first test: the fade is gone by 0.9 s, the
    /// logo is up by 1.9 s and the buttons by 3.5 s.
    /// </summary>
    void MenuUp() { Start(); Wait(3.5f); Assert.True(Showing("Play")); }

    [Fact]
    public void StartUp_LoadsData_FadesIn_ThenLogo_ThenButtons_NoBanner()
    {
        // The seeded values must already be in PlayerData right after Start, before any time has
        // passed.
        Seed("newuser\tint\t1", "bestscore\tint\t70", "coins\tint\t40");
        Start();
        Advertis ads = Find<Advertis>();
        Assert.Equal(70, PlayerData._bestscore);
        Assert.Equal(40, PlayerData._coins);
        Assert.Contains("analytics: tracking started", output);
        Assert.True(ads.interstitialLoaded);
        Assert.True(PlayerData.Sounds_isOn);
        // At start the fade panel is nearly opaque and the logo is hidden; the waits below step
        // through each stage.
        Assert.True(Alpha("FadePanel") > 0.9f);
        Assert.False(Showing("Logo"));

        Wait(0.9f);
        Assert.False(Showing("FadePanel"));
        Assert.False(Showing("Logo"));
        Wait(1f);
        Assert.True(Showing("Logo"));
        Assert.False(Showing("Play"));
        Wait(1.6f);
        foreach (string b in new[] { "Play", "Achievements", "Shop", "Settings", "Sound", "SoundOnIcon" }) Assert.True(Showing(b), b);
        // The banner is checked both by its flag and by the log line, so neither path may show it
        // on the menu.
        Assert.False(ads.bannerShown);
        Assert.DoesNotContain("ad: banner shown", output);
        NoErrors();
    }

    [Fact]
    public void Play_ReturningPlayer_ButtonsLeave_Fades_CanvasSwaps_RoundStarts()
    {
        // A returning start goes straight to the round with no tutorial frame, as checked below.
        Start(returning: true);
        Wait(3.5f);
        Do("tap Play");
        // At 0.9 s after the tap the fade is mostly opaque and the buttons have left, yet the menu
        // canvas is still active; by 1.3 s the two canvases have swapped.
        Wait(0.9f);
        Assert.True(Alpha("FadePanel") > 0.8f);
        Assert.True(Named("MenuCanvas").activeSelf);
        Assert.False(Showing("Play"));
        Assert.False(Showing("Settings"));
        Wait(0.4f);
        Assert.False(Named("MenuCanvas").activeSelf);
        Assert.True(Named("GameCanvas").activeSelf);
        Assert.Null(FrameShown());
        // Five more seconds cover the countdown, after which the round loop runs with 20 arrows.
        Wait(5f);
        Assert.Equal("loop", State);
        Assert.Equal(20, Find<BowController>().getArrowCount());
        NoErrors();
    }

    [Fact]
    public void Play_NewPlayer_TutorialPagesThenRound_NextRunGoesStraightToPlay()
    {
        // Without seeded data or a returning start, Play opens the tutorial at page one.
        MenuUp();
        Do("tap Play");
        Wait(2f);
        Assert.False(Showing("Play"));
        Assert.Equal("tutorial1", FrameShown());

        Do("tap RightBtn");
        Wait(0.2f);
        // The frame is found by sprite rather than through FrameShown, because 0.2 s into the
        // slide it is still off screen to the right.
        GameObject second = Engine.Objects.First(o => o.name == "TutorialFrame" && o.GetComponent<Image>().overrideSprite.name == "tutorial2");
        Assert.True(second.transform.position.x > 100, "the next frame slides in from the right");
        Wait(0.8f);
        Assert.Equal("tutorial2", FrameShown());
        Do("tap LeftBtn");
        Wait(1f);
        Assert.Equal("tutorial1", FrameShown());
        Do("tap RightBtn");
        Wait(1f);
        // A RightBtn tap on page two leaves the tutorial; the menu canvas is still up right after
        // the tap and the swap to the game canvas is done within 1.3 s.
        Do("tap RightBtn");
        Assert.True(Named("MenuCanvas").activeSelf);
        Wait(1.3f);
        Assert.Null(FrameShown());
        Assert.True(Named("GameCanvas").activeSelf);
        Wait(5f);
        Assert.Equal("loop", State);
        // Finishing the tutorial stores newuser as 1, which is what lets the next run skip it.
        Assert.Equal(1, PlayerPrefs.GetInt("newuser"));
        NoErrors();

        // On the second run the same tap goes straight to the game canvas with no frame shown.
        Restart();
        Wait(3.5f);
        Do("tap Play");
        Wait(2f);
        Assert.Null(FrameShown());
        Assert.True(Named("GameCanvas").activeSelf);
        Wait(4f);
        Assert.Equal("loop", State);
        NoErrors();
    }

    [Fact]
    public void Settings_VibrateFlipsLabel_AndTheChoiceShowsAfterRestart()
    {
        MenuUp();
        Do("tap Settings");
        Wait(1f);
        Assert.True(Showing("SettingsPopup"));
        Assert.True(Alpha("Dimmer") > 0.4f);
        // The label starts at "Vibrate On"; each tap toggles it, so the two taps below bring it
        // back to "Off".
        Assert.Equal("Vibrate On", TextOf("Vibrate"));
        Do("tap Vibrate");
        Assert.Equal("Vibrate Off", TextOf("Vibrate"));
        Assert.False(PlayerData.Vibrate_isOn);
        Do("tap Vibrate", "tap Vibrate");
        Assert.Equal("Vibrate Off", TextOf("Vibrate"));
        NoErrors();

        // After the restart the stored choice is in PlayerData before any tap, and the popup shows
        // it.
        Restart();
        Wait(3.5f);
        Assert.False(PlayerData.Vibrate_isOn);
        Do("tap Settings");
        Wait(1f);
        Assert.Equal("Vibrate Off", TextOf("Vibrate"));
        Do("tap Vibrate");
        // Turning vibrate back on must also send an analytics hit labelled "Vibrate on".
        Assert.Contains(GoogleAnalytics.Client.Hits, h => h.label == "Vibrate on");
        Assert.Equal("Vibrate On", TextOf("Vibrate"));
        Assert.True(PlayerData.Vibrate_isOn);
        NoErrors();
    }

    [Fact]
    public void Settings_ResetOk_DropMail_Tutorial_Close()
    {
        // The seeded best score and coins let the test tell which one Reset clears.
        Seed("newuser\tint\t1", "bestscore\tint\t900", "coins\tint\t300");
        MenuUp();
        Do("tap Settings");
        Wait(1f);
        Do("tap Reset");
        Wait(0.5f);
        Assert.True(Showing("GenericPanel"));
        Assert.Equal("Reset", TextOf("Title"));
        Assert.Contains("Reset now?", TextOf("Comment3"));
        Assert.True(Showing("Ok"));
        // Ok clears the best score both in PlayerData and in the saved prefs, while the coins stay
        // at 300 in both.
        Do("tap Ok");
        Wait(0.5f);
        Assert.False(Showing("GenericPanel"));
        Assert.Equal(0, PlayerData._bestscore);
        Assert.Equal(0, PlayerPrefs.GetInt("bestscore"));
        Assert.Equal(300, PlayerData._coins);
        Assert.Equal(300, PlayerPrefs.GetInt("coins"));

        // DropMail puts a reference ID in the mail subject; the checks below require it to be
        // neither the raw device id nor its plain Base64.
        Do("tap DropMail");
        string subject = EtceteraAndroid.lastSubject;
        Assert.StartsWith("FSA Reference ID: ", subject);
        string id = Find<Native>().GetDeviceID();
        Assert.DoesNotContain(id, subject);
        // Encrypted, not encoded: an IV and whole cipher blocks, neither the id nor its Base64.
        byte[] cipher = Convert.FromBase64String(subject.Substring("FSA Reference ID: ".Length));
        // For example, a 16-byte IV plus one 16-byte block gives 32, the smallest length accepted.
        Assert.True(cipher.Length >= 32 && cipher.Length % 16 == 0);
        Assert.DoesNotContain(Convert.ToBase64String(Encoding.UTF8.GetBytes(id)), subject);

        // Opened from Settings, the tutorial runs its two pages and then returns to the menu
        // rather than starting a round.
        Do("tap Tutorial");
        Wait(1f);
        Assert.Equal("tutorial1", FrameShown());
        Do("tap RightBtn");
        Wait(1f);
        Do("tap RightBtn");
        Wait(1.5f);
        Assert.Null(FrameShown());
        Assert.False(Showing("TutorialBackground"));
        Assert.True(Named("MenuCanvas").activeSelf);
        Assert.False(Named("GameCanvas").activeSelf);

        // Closing hides both the popup and the dimmer, and reopening brings the dimmer back.
        Do("tap SettingsClose");
        Wait(1.2f);
        Assert.False(Showing("SettingsPopup"));
        Assert.False(Showing("Dimmer"));
        Do("tap Settings");
        Wait(1f);
        Assert.True(Alpha("Dimmer") > 0.4f);
        Do("tap SettingsClose");
        Wait(1.2f);
        // Even though newuser was seeded as 1, Play now opens the tutorial first.
        Do("tap Play");
        Wait(2f);
        Assert.Equal("tutorial1", FrameShown());
        NoErrors();
    }

    [Fact]
    public void FreeCoins_RateUs_Facebook_Close_MoreGames_FollowGPlus()
    {
        MenuUp();
        Do("tap FreeCoins");
        Wait(1f);
        Assert.True(Showing("FreeCoinsPopup"));
        // RateUs opens the store page and stores "true" as a string in both the prefs and
        // PlayerData.
        Do("tap RateUs");
        Assert.Contains(Engine.OpenedUrls, u => u.Contains("play.google.com/store/apps/details"));
        Assert.Equal("true", PlayerPrefs.GetString("Rateus"));
        Assert.Equal("true", PlayerData.rateus);
        // The first like opens the page, shows the Congrats panel, stores the flag and brings the
        // coins to 100.
        Do("tap LikeFacebook");
        Wait(0.5f);
        Assert.Contains(Engine.OpenedUrls, u => u.Contains("facebook.com"));
        Assert.True(Showing("GenericPanel"));
        Assert.Equal("Congrats!", TextOf("Title"));
        Assert.Equal("true", PlayerPrefs.GetString("FBLikeUs"));
        Assert.Equal(100, PlayerData._coins);
        Do("tap GenericClose");
        Wait(0.5f);
        // A second like opens the page again but shows no panel and adds no coins.
        Do("tap LikeFacebook");
        Wait(0.5f);
        Assert.Equal(2, Engine.OpenedUrls.Count(u => u.Contains("facebook.com")));
        Assert.False(Showing("GenericPanel"));
        Assert.Equal(100, PlayerData._coins);
        Do("tap FreeCoinsClose");
        Wait(1f);
        Assert.False(Showing("GenericPanel"));
        Assert.False(Showing("FreeCoinsPopup"));

        // These two have no button on the popup, so they are invoked directly.
        Do("call Menu.MoreGames", "call Menu.FollowOnGPlus");
        Assert.Contains(Engine.OpenedUrls, u => u.Contains("store/apps/dev"));
        Assert.Contains(Engine.OpenedUrls, u => u.Contains("plus.google.com"));
        Assert.Equal("true", PlayerPrefs.GetString("FollowGPlus"));
        NoErrors();
    }

    [Fact]
    public void Sound_TurnsOffAndOn_NoSoundWhileOff()
    {
        MenuUp();
        Do("tap Sound");
        Assert.False(PlayerData.Sounds_isOn);
        Assert.True(Showing("SoundOffIcon"));
        Assert.False(Showing("SoundOnIcon"));
        // A snapshot of the sound count: while the sound is off, the four taps below must add
        // nothing to it.
        int played = Engine.SoundsPlayed.Count;
        Do("tap Shop", "tap Settings", "tap SettingsClose", "tap Achievements");
        Assert.Equal(played, Engine.SoundsPlayed.Count);
        Do("tap Sound");
        Assert.True(PlayerData.Sounds_isOn);
        Assert.True(Showing("SoundOnIcon"));
        Assert.False(Showing("SoundOffIcon"));
        // Once the sound is back on, the next tap plays the "button" sound.
        Do("tap Shop");
        Assert.Equal("button", Engine.SoundsPlayed.Last());
        NoErrors();
    }

    [Fact]
    public void Exit_BackShowsConfirm_NoCloses_YesQuits()
    {
        MenuUp();
        // Back opens the confirm; No hides it without quitting, and only Yes sets QuitRequested.
        Do("back");
        Assert.True(Showing("ExitConfirm"));
        Do("tap No");
        Assert.False(Showing("ExitConfirm"));
        Assert.False(Engine.QuitRequested);
        Do("back");
        Assert.True(Showing("ExitConfirm"));
        Do("tap Yes");
        Assert.True(Engine.QuitRequested);
        NoErrors();
    }

    [Fact]
    public void WorldShop_OwnedAndLocked_SelectOwned_NotEnoughCoins_ChangeBg()
    {
        // 5000 coins sit below World2's cost of 10000, so World2 stays locked.
        Seed("newuser\tint\t1", "coins\tint\t5000");
        MenuUp();
        Do("tap WorldTab");
        Wait(0.5f);
        Assert.True(Showing("World1Select"));
        Assert.Equal("10000", TextOf("World2Cost"));
        Assert.True(Showing("World2Cost"));
        Assert.True(Showing("World2Lock"));
        Assert.False(Showing("World2Select"));

        // Selecting the owned World1 costs nothing and sets index 0, which is the world number
        // minus one.
        Do("tap World1");
        Assert.Equal(0, PlayerData.selectedBg);
        Assert.Equal("SELECTED", TextOf("World1Select"));
        Assert.True(Showing("World1Tick"));
        Assert.Equal(5000, PlayerData._coins);

        // Too few coins shows the message, while the coins, World2's cost in map_array[1] and the
        // selection all stay as they were.
        Do("tap World2");
        Wait(0.5f);
        Assert.True(Showing("GenericPanel"));
        Assert.Equal("You dont have enough coins", TextOf("Comment1"));
        Assert.Equal(5000, PlayerData._coins);
        Assert.Equal(10000, PlayerData.map_array[1]);
        Assert.Equal(0, PlayerData.selectedBg);

        // changeBg applies the selected world's sprite to the background.
        Do("call WorldMap.changeBg");
        Assert.Equal("world1", Named("Background").GetComponent<Image>().overrideSprite.name);
        NoErrors();
    }

    [Fact]
    public void WorldShop_BuyLockedWorld_WithEnoughCoins()
    {
        // 25000 coins cover World4: the purchase leaves 15000, so it cost 10000.
        Seed("newuser\tint\t1", "coins\tint\t25000");
        MenuUp();
        Do("tap WorldTab");
        Wait(0.5f);
        Do("tap World4");
        // After the purchase map_array[3] is 0 and selectedBg is 3, the world number minus one,
        // and the "upgrade" sound plays.
        Assert.Equal(15000, PlayerData._coins);
        Assert.Equal(0, PlayerData.map_array[3]);
        Assert.Equal(3, PlayerData.selectedBg);
        Assert.Equal("SELECTED", TextOf("World4Select"));
        Assert.True(Showing("World4Tick"));
        Assert.False(Showing("World4Lock"));
        Do("call WorldMap.changeBg");
        Assert.Equal("world4", Named("Background").GetComponent<Image>().overrideSprite.name);
        Assert.Equal("upgrade", Engine.SoundsPlayed.Last());
        NoErrors();
    }

    [Fact]
    public void Achievements_Shop_Leaderboard_ClickSoundAndHit()
    {
        MenuUp();
        // Each of the three taps must add exactly one sound, all of them "button", and
        // Achievements also sends an analytics hit.
        int played = Engine.SoundsPlayed.Count;
        Do("tap Achievements");
        Assert.Equal(played + 1, Engine.SoundsPlayed.Count);
        Assert.Contains(GoogleAnalytics.Client.Hits, h => h.category == "Home Screen" && h.action == "Achievements");
        Do("tap Shop", "tap Leaderboard");
        Assert.Equal(played + 3, Engine.SoundsPlayed.Count);
        Assert.All(Engine.SoundsPlayed.Skip(played), s => Assert.Equal("button", s));
        NoErrors();
    }
}
