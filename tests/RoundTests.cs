/*
 * Plays rounds of the fruit-shooting game frame by frame and checks what the player would see and
 * what the game records. PlayTest holds the shared round helpers. They read the bow's aim and
 * arrow count, throw fruit through the same pool calls the spawners make, wait for a fruit to come
 * into reach and shoot it, and look for playing particle effects. Each RoundTests case starts or
 * plays a round, often quiets the spawners with Calm so that only fruit it throws is in the air,
 * then shoots and waits. It then asserts on score, arrows, sounds, time scale and the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Helpers for playing a round: aiming, launching fruit as the game's spawners do, and
/// reading what the player would see.</summary>
public abstract class PlayTest : GameTest
{
    /// <summary>
    /// Fruit indices passed to Launch; any value of 8 or more goes to the power-up call instead of
    /// the normal-fruit call.
    /// </summary>
    protected const int Inflator = 8, FreezeFruit = 9, BonusArrow = 10, LaserFruit = 11, Tomato = 14;

    /// <summary>
    /// Each read calls Find again, so these properties are not cached and reflect whatever object
    /// Find returns at that moment.
    /// </summary>
    protected static ObjectClassPool Pool { get { return Find<ObjectClassPool>(); } }
    protected static BowController Bow { get { return Find<BowController>(); } }
    protected static int Arrows { get { return Bow.getArrowCount(); } }
    protected static int Score { get { return PlayerData._currentSessionScore; } }
    protected static Transform Holder { get { return GameObject.FindGameObjectWithTag("ArrowHolder").transform; } }
    /// <summary>
    /// Counts every play of the clip so far, so tests either take a count before acting and compare
    /// against it, or treat the total as the count for the round.
    /// </summary>
    protected static int Sounds(string clip) { return Engine.SoundsPlayed.Count(s => s == clip); }
    protected static float Alpha(string name) { return Named(name).GetComponent<Image>().color.a; }
    protected static string Text(string name) { return Named(name).GetComponent<Text>().text; }
    protected void Frame() { Engine.Step(Player.FrameTime); }

    /// <summary>The bow's aim in degrees, -180..180.</summary>
    protected static float Aim()
    {
        // eulerAngles.z runs 0..360, so it is folded to a signed angle: 330 becomes -30, while 30
        // stays 30.
        float a = Bow.pivot.eulerAngles.z;
        return a > 180 ? a - 360 : a;
    }

    /// <summary>
    /// Formats a point as the "x y" text that Do commands take, e.g. (12.5, -3) gives "12.5 -3".
    /// </summary>
    protected static string At(Vector2 p) { return p.x + " " + p.y; }

    protected static IEnumerable<ArrowController> ArrowsIn(bool flying)
    {
        // canFly true selects arrows in flight; false selects the arrow still waiting on the bow,
        // which the reload checks count.
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<ArrowController>())
            .Where(a => a != null && a.canFly == flying);
    }

    protected static IEnumerable<Fruit> Flying(string name)
    {
        // Matches on the part after the last "/", so a fruit named "x/Laser" is found by
        // Flying("Laser").
        return FlyingFruit().Where(f => f.name.EndsWith("/" + name));
    }

    /// <summary>Stops the round's spawners and waits until the fruit already thrown has fallen.</summary>
    protected void Calm()
    {
        // Both spawners are stopped so that no new fruit arrives while the loop below drains the
        // sky.
        Find<FruitEmitter>().stopFruitMachine();
        Find<FruitsPowerUps>().stopFruitMachine();
        // Polls up to 120 times at 0.1 s, so at most 12 s, for the thrown fruit to leave; the
        // assert then fails the test if any is still flying.
        for (int i = 0; i < 120 && FlyingFruit().Any(); i++) Wait(0.1f);
        Assert.Empty(FlyingFruit());
    }

    /// <summary>Throws a fruit as the spawners do (normal fruit 0..7 by FruitEmitter's call,
    /// power-ups 8..14 by FruitsPowerUps'); the fruit thrown, or null when none came.</summary>
    protected static Fruit Launch(int index)
    {
        // Snapshot of the fruit already flying; the fruit returned is the first one not in it.
        HashSet<Fruit> before = new HashSet<Fruit>(FlyingFruit());
        if (index < 8) Pool.createNormalFruits("Fruits", index);
        else Pool.addToStackFruits(index);
        // Null when the pool threw nothing, which the laser test relies on to show that power-ups
        // are held back.
        return FlyingFruit().FirstOrDefault(f => !before.Contains(f));
    }

    /// <summary>Throws a fruit, then holds it still at a world point as a target.</summary>
    protected Fruit Place(int index, float x, float y)
    {
        Fruit f = Launch(index);
        Assert.NotNull(f);
        // One frame runs after the launch before the position is set.
        Frame();
        f.setPosition(x, y);
        return f;
    }

    /// <summary>A fruit in the bow's reach, rising or high enough to be shot.</summary>
    protected static bool Shootable(Fruit f)
    {
        Vector3 p = f.transform.position;
        // Reach box x in (-300, 560), y in (-330, 300); a fruit at (-600, 300) is outside it, and
        // so is one at (0, -400).
        return p.y > -330 && p.y < 300 && p.x > -300 && p.x < 560;
    }

    /// <summary>Shoots at the fruit the pick gives (thrown again by relaunch when it is gone)
    /// until one arrow hits it; the arrows used, or 0 when none hit.</summary>
    protected int HitFlying(Func<Fruit> pick, Action relaunch = null, int tries = 14)
    {
        // Each pass fires one arrow, so the pass number returned on a hit is the number of arrows
        // used.
        for (int shot = 1; shot <= tries; shot++)
        {
            Fruit f = pick();
            // Waits up to 80 x 0.05 s = 4 s for the pick to give a fruit in reach; when it gives
            // none, relaunch is called at most twice, at the start and halfway.
            for (int w = 0; w < 80 && (f == null || !Shootable(f)); w++)
            {
                if (f == null && relaunch != null && (w == 0 || w == 40)) relaunch();
                Wait(0.05f);
                f = pick();
            }
            // Nothing reachable after the whole wait ends the attempt with 0 rather than shooting
            // blind.
            if (f == null || !Shootable(f)) return 0;
            Shoot(AngleTo(f));
            // Steps up to 30 frames, stopping early once the fruit's setActive flag drops.
            for (int w = 0; w < 30 && f.setActive; w++) Frame();
            // Counts a hit only when both the flag and the GameObject are off; a fruit still up
            // after 30 frames leads to another shot after a 0.2 s pause.
            if (!f.setActive && !f.gameObject.activeSelf) return shot;
            Wait(0.2f);
        }
        return 0;
    }

    protected int HitPowerUp(int index, string name)
    {
        // Targets the first flying fruit with that name and throws a new one by index whenever
        // none is flying.
        return HitFlying(() => Flying(name).FirstOrDefault(), () => Launch(index));
    }

    /// <summary>An effect object of the name with a particle system playing.</summary>
    protected static GameObject PlayingEffect(string name)
    {
        // First active object with exactly this name whose particle system, or any descendant's,
        // is playing.
        return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && Playing(o.transform));
    }

    /// <summary>
    /// Walks the transform tree depth-first and stops at the first playing system found.
    /// </summary>
    static bool Playing(Transform t)
    {
        ParticleSystem ps = t.gameObject.GetComponent<ParticleSystem>();
        if (ps != null && ps.isPlaying) return true;
        foreach (Transform child in t) if (Playing(child)) return true;
        return false;
    }

    /// <summary>Shoots until the round ends, at fruit when some is in reach; the shots.</summary>
    protected int ShootAll()
    {
        int shots = 0;
        // Shoots for as long as the state stays "loop", capped at 60 shots so a round that never
        // ends cannot hang the test.
        while (State == "loop" && shots < 60)
        {
            Fruit f = FlyingFruit().FirstOrDefault(Shootable);
            // With nothing in reach it fires at 5 degrees anyway, so arrows keep being used up.
            Shoot(f != null ? AngleTo(f) : 5);
            shots++;
            // 0.7 s between shots matches the reload time the drag test measures: no arrow loaded
            // 0.55 s after release, one loaded by 0.7 s.
            Wait(0.7f);
        }
        return shots;
    }
}

/// <summary>Rounds, played with the example's commands.</summary>
public class RoundTests : PlayTest
{
    [Fact]
    public void RoundStartsWithCountdownBowOfTwentyArrowsAndFruit()
    {
        Start(returning: true);
        Wait(3.5f);
        Do("tap Play");
        bool[] icon = new bool[3];
        float fade = 0;
        int frames = 0;
        // Steps up to 600 frames until play starts, noting whether each counter icon was ever
        // shown and the highest alpha the fade reached.
        while (State != "loop" && frames++ < 600)
        {
            Frame();
            // The |= keeps an icon marked once it has been seen, even after it hides again.
            for (int i = 0; i < 3; i++) icon[i] |= Showing("counter_" + (i + 1));
            if (Named("ScreenFade").activeInHierarchy) fade = Math.Max(fade, Alpha("ScreenFade"));
        }
        Assert.Equal("loop", State);
        Assert.True(fade > 0.5f, "the screen fades in");
        // After the fade-in, its alpha must be back to 0 to two decimals.
        Assert.Equal(0, Alpha("ScreenFade"), 2);
        Assert.All(icon, Assert.True);

        // The bow slides in with 20 arrows, the HUD shows, fruit comes one every 1.2 s after 1 s.
        List<float> thrown = new List<float>();
        HashSet<Fruit> seen = new HashSet<Fruit>();
        // Logs the time, as frame/60 seconds, at which each fruit first appears over 300 frames;
        // the 0.5 s and 0.7 s checks in the other tests also assume this pace.
        for (int f = 1; f <= 300; f++)
        {
            Frame();
            HashSet<Fruit> now = new HashSet<Fruit>(FlyingFruit());
            thrown.AddRange(now.Where(fruit => !seen.Contains(fruit)).Select(fruit => f / 60f));
            seen = now;
        }
        Assert.Equal(-444, Bow.transform.parent.position.x, 1);
        Assert.True(Showing(Bow.transform.parent.name));
        Assert.Equal(20, Arrows);
        Assert.True(Showing("PauseButton"));
        // Over 5 s, throws at 1 s with 1.2 s spacing give 1.0, 2.2, 3.4 and 4.6; a fifth at 5.8
        // falls outside the window.
        Assert.Equal(new[] { 1.0, 2.2, 3.4, 4.6 }, thrown.Select(t => Math.Round(t, 1)));
        Wait(0.5f);
        Assert.Contains(FlyingFruit(), f => Player.OnScreen(f.gameObject));

        // The power-up fruit is scheduled.
        FruitsPowerUps powerUps = Find<FruitsPowerUps>();
        // IsInvoking is true while a MonoBehaviour has a pending Invoke of that method name, so
        // each power-up spawn must be scheduled.
        foreach (string spawn in new[] { "createDefletorFruit", "createInflatorFruit", "createFreezFruit", "createTomato", "createLaserFruit" })
            Assert.True(powerUps.IsInvoking(spawn), spawn);
        NoErrors();
    }

    [Fact]
    public void DragAndReleaseShootsAlongTheAimAndReloads()
    {
        PlayRound();
        int sounds = Sounds("arrow");
        // A drag point for a full pull at 30 degrees, as the aim and holder asserts that follow
        // confirm.
        Vector2 back = Back(30, GameScene.FullPull);
        Do("press " + At(Pivot), "drag " + At(back), "drag " + At(back));
        Assert.Equal(30, Aim(), 0);
        // The arrow holder moves back along local x by exactly the full pull.
        Assert.Equal(-GameScene.FullPull, Holder.localPosition.x, 0);
        Assert.Empty(ArrowsIn(true));

        Do("release " + At(back));
        ArrowController arrow = Assert.Single(ArrowsIn(true));
        Vector2 v = arrow.rigidbdy.velocity;
        // The angle of the velocity in degrees, e.g. v = (0.866, 0.5) gives 30, must round to the
        // aim.
        Assert.Equal(30, Math.Atan2(v.y, v.x) * 180 / Math.PI, 0);
        Assert.Equal(sounds + 1, Sounds("arrow"));
        Vector3 from = arrow.transform.position;
        Wait(0.2f);
        // After 0.2 s the arrow must be more than 200 units to the right and 100 units up.
        Assert.True(arrow.transform.position.x > from.x + 200 && arrow.transform.position.y > from.y + 100, "the arrow flies along the aim");

        // Reload timing: at 0.55 s after release no arrow is on the bow, and by 0.7 s exactly one
        // is.
        Wait(0.35f);
        Assert.Empty(ArrowsIn(false));
        Wait(0.15f);
        Assert.Single(ArrowsIn(false));
        Assert.Equal(19, Arrows);
        NoErrors();
    }

    [Fact]
    public void ShotThroughFruitScoresWithBurst_TwoFruitGiveAnArrowBack()
    {
        PlayRound();
        // A flying fruit shot down: gone, 50 points, the splash sound, its burst where it was hit.
        Fruit target = null;
        int before = 0, splashes = 0, left = 0;
        // Up to 15 single-shot attempts; each first waits up to 60 frames for a loaded arrow, then
        // snapshots score, splash count and arrows just before firing.
        for (int i = 0; i < 15 && target == null; i++)
        {
            for (int w = 0; w < 60 && !ArrowsIn(false).Any(); w++) Frame();
            before = Score;
            splashes = Sounds("splash");
            left = Arrows;
            Fruit f = null;
            // The pick's assignment records which fruit was actually shot. Only a hit worth
            // exactly 50 is kept, so a power-up or a double hit does not count.
            if (HitFlying(() => f = FlyingFruit().FirstOrDefault(Shootable), null, 1) > 0 && Score == before + 50) target = f;
        }
        Assert.NotNull(target);
        Assert.False(target.gameObject.activeInHierarchy);
        Assert.Equal(splashes + 1, Sounds("splash"));
        // Takes the fruit kind after the last "/" and swaps "Cocunut" for "Coconut", e.g.
        // "x/Cocunut" gives the effect name "CoconutBlast2".
        string kind = target.name.Substring(target.name.LastIndexOf('/') + 1).Replace("Cocunut", "Coconut");
        GameObject burst = PlayingEffect(kind + "Blast2");
        Assert.NotNull(burst);
        Assert.True(((Vector2)burst.transform.position - (Vector2)target.transform.position).magnitude < 60, "the burst plays where the fruit was hit");
        Wait(0.7f);
        // A single-fruit hit returns no arrow, so the count is one below the snapshot.
        Assert.Equal(left - 1, Arrows);

        // One arrow through two fruit: both gone, 50 each and 50 more each, one arrow back, a red 2 floats up.
        Calm();
        int arrows = Arrows, score = Score;
        // Two normal fruit level at y = -150, 200 units apart, so the flat 0-degree shot passes
        // through both.
        Fruit a = Place(0, -250, -150), b = Place(1, -50, -150);
        Shoot(0);
        Wait(0.55f);
        Assert.False(a.setActive || b.setActive);
        // 200 = 50 for each fruit plus 50 more for each in the double hit.
        Assert.Equal(score + 200, Score);
        MultipleHitClip clip = Find<MultipleHitClip>();
        Assert.NotNull(clip);
        Text number = clip.transform.FindChild("Text").GetComponent<Text>();
        Assert.Equal("2", number.text);
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)number.color);
        float y = clip.transform.position.y;
        Wait(0.3f);
        Assert.True(clip.transform.position.y > y + 10, "the number floats up");
        // The arrow spent is given back, leaving the count unchanged.
        Assert.Equal(arrows, Arrows);
        NoErrors();
    }

    [Fact]
    public void BonusArrowAndTomato()
    {
        PlayRound();
        // With the spawners stopped, the only bonus-arrow fruit is the one HitPowerUp throws.
        Calm();
        int shots = HitPowerUp(BonusArrow, "BonusArrow");
        Assert.True(shots > 0, "the bonus arrow fruit was hit");
        Assert.NotNull(PlayingEffect("BonusHit"));
        Wait(0.7f);
        // The arrow sounds stand for the shots fired this round: e.g. two shots give 20 - 2 + 3 =
        // 21, so the hit adds three arrows.
        Assert.Equal(20 - Sounds("arrow") + 3, Arrows);
        Assert.Equal(50, Score);

        // Tomato: a splash covers the screen, the phone vibrates, it fades; no score. Each time.
        for (int tomato = 1; tomato <= 2; tomato++)
        {
            Assert.True(HitPowerUp(Tomato, "Tomato") > 0, "the tomato was hit");
            Wait(0.3f);
            Assert.Equal(50, Score);
            // The vibration count equals the loop index, so each tomato hit vibrates once.
            Assert.Equal(tomato, Engine.VibrateCount);
            Assert.True(Showing("TomatoSplash"), "the splash shows");
            Assert.Equal(1, Named("TomatoSplash").transform.localScale.x, 1);
            Assert.True(Alpha("TomatoSplash") > 0.5f, "the splash covers the screen (tomato " + tomato + ")");
            // After the tomato duration plus 1 s the splash must be hidden or nearly transparent;
            // the 5 s that follow space out the next tomato.
            Wait(PlayerData.tomato_duration + 1f);
            Assert.False(Showing("TomatoSplash") && Alpha("TomatoSplash") > 0.01f, "the splash has faded");
            Wait(5f);
        }

        // A new round starts its hit counters from 0.
        Assert.Equal(1, PlayerData.hitarrow);
        Do("tap PauseButton");
        Wait(0.6f);
        Do("tap Restart");
        Wait(6f);
        Assert.Equal("loop", State);
        Assert.Equal(0, PlayerData.hitarrow);
        NoErrors();
    }

    /// <summary>A flat full-pull shot; the speed of the arrow it sends.</summary>
    float FlatShotSpeed()
    {
        Shoot(0);
        // Assert.Single requires that no other arrow is in flight when this is called.
        return Assert.Single(ArrowsIn(true)).rigidbdy.velocity.magnitude;
    }

    [Fact]
    public void FreezeDimsSlowsTimeAndSpeedsArrowsUntilItEnds()
    {
        PlayRound();
        Calm();
        Assert.True(HitPowerUp(FreezeFruit, "Freeze") > 0, "the freeze fruit was hit");
        // The time scale drops to 0.6 as soon as the hit registers.
        Assert.Equal(0.6f, Time.timeScale);
        Wait(0.9f);
        Assert.True(Alpha("FreezeDim") > 0.6f, "the screen dims");
        Assert.NotNull(PlayingEffect("freezesplash 1"));

        // A shot while frozen flies faster and the next arrow comes sooner.
        Assert.Equal((150 + GameScene.FullPull) * GameData.Arrow_FreezeModeSpeed, FlatShotSpeed(), 0);
        Wait(0.3f);
        // While frozen, the next arrow is loaded within 0.3 s, sooner than the normal 0.55 to 0.7
        // s checked after the freeze.
        Assert.NotEmpty(ArrowsIn(false));
        Wait(0.6f);

        // The freeze ends after its duration: time, dimming, arrow speed and reload come back.
        Wait((PlayerData.freeze_duration + 1) / 0.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Alpha("FreezeDim") < 0.01f, "the dimming is gone");
        Assert.Equal((150 + GameScene.FullPull) * GameData.Arrow_normalSpeed, FlatShotSpeed(), 0);
        Wait(0.5f);
        Assert.Empty(ArrowsIn(false));
        Wait(0.2f);
        Assert.Single(ArrowsIn(false));

        // A freeze forced off while it fades in leaves nothing pending to cut short the next one.
        Do("call Freeze.turnOnFreezmode");
        Wait(0.1f);
        Do("call Freeze.forceTurnOff");
        Wait(1f);
        Do("call Freeze.turnOnFreezmode");
        Wait(8f);
        Assert.Equal(0.6f, Time.timeScale);
        Wait(2f);
        Assert.Equal(1f, Time.timeScale);
        NoErrors();
    }

    [Fact]
    public void InflatorGrowsFruitForTenSeconds()
    {
        PlayRound();
        Calm();
        // Placed outside the reach box (Shootable needs x > -300), so a fruit already flying when
        // the inflator is hit can be measured.
        Fruit aside = Place(0, -600, 300);
        Assert.True(HitPowerUp(Inflator, "inflator") > 0, "the inflator was hit");
        Assert.NotNull(PlayingEffect("InflateHit"));
        Wait(0.5f);
        // Scale 1.6 to one decimal, both for that fruit and for one thrown after the hit.
        Assert.Equal(1.6f, aside.transform.localScale.x, 1);
        Fruit later = Launch(3);
        Wait(0.5f);
        Assert.Equal(1.6f, later.transform.localScale.x, 1);
        // Counted from the hit, the fruit is still large at 9 s and back to 1 by 10.5 s,
        // bracketing the ten seconds.
        Wait(8f);
        Assert.Equal(1.6f, aside.transform.localScale.x, 1);
        Wait(1.5f);
        Assert.Equal(1f, aside.transform.localScale.x, 1);
        Assert.Equal(1f, Launch(5).transform.localScale.x, 1);
        NoErrors();
    }

    [Fact]
    public void LaserShowsForItsDurationWithNoPowerUpsMeanwhile()
    {
        PlayRound();
        Calm();
        Assert.True(HitPowerUp(LaserFruit, "Laser") > 0, "the laser fruit was hit");
        Assert.NotNull(PlayingEffect("LaserHit"));
        Assert.True(Named("Laser").activeInHierarchy, "the laser shows");
        Assert.True(Showing("Beam"));
        // Every power-up index must give null from Launch while the laser is on.
        foreach (int kind in new[] { Inflator, FreezeFruit, BonusArrow, LaserFruit, Tomato })
            Assert.Null(Launch(kind));
        // The laser is still on 0.3 s before laser_duration ends and off 0.2 s after it.
        Wait(PlayerData.laser_duration - 0.3f);
        Assert.True(Named("Laser").activeInHierarchy, "the laser lasts its duration");
        Wait(0.5f);
        Assert.False(Named("Laser").activeInHierarchy, "the laser is off after its duration");
        Assert.NotNull(Launch(BonusArrow));
        NoErrors();
    }

    [Fact]
    public void LastArrowEndsRoundWithScoreAndBestSavedForLaterRuns()
    {
        PlayRound();
        // Stopping the power-up spawner keeps out bonus-arrow fruit, which add arrows and would
        // lengthen the round.
        Find<FruitsPowerUps>().stopFruitMachine();
        // At least 20 shots, because the round starts with 20 arrows and double hits can return
        // some.
        Assert.True(ShootAll() >= 20);
        Assert.Equal("gameover", State);
        Assert.Equal(0, Arrows);
        int score = Score;
        Assert.True(score > 0, "some fruit was hit");
        Wait(1.5f);
        Assert.False(Showing(Bow.transform.parent.name), "the bow left");
        Assert.False(Showing("PauseButton"), "the HUD left");
        Assert.True(Alpha("BlackScreenForWindows") > 0.5f, "the screen dims");
        Assert.True(Showing("GameOverPopup"));
        Assert.Equal(score.ToString(), Text("CurrentScore"));
        // On this first game-over the best score equals the current one.
        Assert.Equal(score.ToString(), Text("BestScore"));
        Assert.True(Showing("Replay") && Showing("Home"));
        Assert.Equal(15000, PlayerPrefs.GetInt("coins"));
        NoErrors();

        // A later run: the best score is the saved one, also on the next game-over popup.
        Restart();
        Assert.Equal(score, PlayerData._bestscore);
        Wait(3.5f);
        Do("tap Play");
        Wait(5.5f);
        Assert.Equal("loop", State);
        Do("tap PauseButton");
        Wait(0.6f);
        Do("tap EndGame");
        Wait(1.5f);
        Assert.True(Showing("GameOverPopup"));
        Assert.Equal("0", Text("CurrentScore"));
        Assert.Equal(score.ToString(), Text("BestScore"));
        NoErrors();
    }

    [Fact]
    public void ReplayStartsANewRound_HomeReturnsToTheMenu()
    {
        PlayRound();
        ShootAll();
        Wait(1.5f);
        Do("tap Replay");
        Wait(1f);
        Assert.False(Showing("GameOverPopup"), "the popup left");
        // One second after Replay, no inflator fruit is left flying and no fruit burst is still
        // playing.
        Assert.DoesNotContain(FlyingFruit(), f => f.GetComponent<Inflator>() != null);
        // Checks each fruit kind's burst name, with the same "Cocunut" spelling swap as the
        // scoring test.
        Assert.Null(GameScene.FruitNames.Select(n => PlayingEffect(n.Replace("Cocunut", "Coconut") + "Blast2")).FirstOrDefault(e => e != null));
        // After 5 s more, the new round starts fresh with 20 arrows and a score of 0.
        Wait(5f);
        Assert.Equal("loop", State);
        Assert.Equal(20, Arrows);
        Assert.Equal(0, Score);
        Wait(1f);
        Assert.True(Showing(Bow.transform.parent.name));
        Assert.NotEmpty(FlyingFruit());

        ShootAll();
        Wait(1.5f);
        Do("tap Home");
        Wait(1f);
        Assert.True(Named("MenuCanvas").activeInHierarchy);
        Assert.False(Named("GameCanvas").activeInHierarchy);
        Wait(3f);
        Assert.True(Showing("Logo") && Showing("Play"), "the menu animated in");
        Assert.True(Showing("Leaderboard"));
        int played = Engine.SoundsPlayed.Count;
        Do("tap Leaderboard");
        // Tapping Leaderboard adds a sound, and the last one played is "button".
        Assert.Equal("button", Engine.SoundsPlayed.Last());
        Assert.True(Engine.SoundsPlayed.Count > played);
        Assert.Equal(15000, PlayerData._coins);
        Do("tap Play");
        Wait(5.5f);
        Assert.Equal("loop", State);
        Assert.Equal(20, Arrows);
        NoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartEndGameWork()
    {
        PlayRound();
        Wait(1f);
        // The pause button and Resume.
        Do("tap PauseButton");
        Wait(0.6f);
        Assert.True(Showing("PausePopup"));
        Assert.Equal("pause", State);
        // With a time scale of 0 the fruit must not move at all over a 1 s wait.
        Assert.Equal(0f, Time.timeScale);
        Fruit f = FlyingFruit().First();
        Vector3 at = f.transform.position;
        Wait(1f);
        Assert.Equal(at, f.transform.position);
        Do("tap Resume");
        Wait(0.6f);
        Assert.False(Showing("PausePopup"));
        Assert.Equal("loop", State);
        Assert.Equal(1f, Time.timeScale);

        // Resume while the popup still slides in: play goes on.
        Do("tap PauseButton");
        Wait(0.25f);
        Do("tap Resume");
        Wait(0.6f);
        Assert.Equal("loop", State);
        Assert.Equal(1f, Time.timeScale);

        // The back key pauses and resumes.
        Do("back");
        Wait(0.6f);
        Assert.True(Showing("PausePopup"));
        Assert.Equal("pause", State);
        Assert.Equal(0f, Time.timeScale);
        Do("back");
        Wait(0.6f);
        Assert.False(Showing("PausePopup"));
        Assert.Equal("loop", State);
        Assert.Equal(1f, Time.timeScale);

        // Restart: a new round with 20 arrows and fruit.
        Shoot(10);
        Wait(0.7f);
        Assert.Equal(19, Arrows);
        Do("tap PauseButton");
        Wait(0.6f);
        Do("tap Restart");
        // The time scale is back to 1 right after the Restart tap, before the 6 s wait.
        Assert.Equal(1f, Time.timeScale);
        Wait(6f);
        Assert.Equal("loop", State);
        Assert.Equal(20, Arrows);
        Assert.Equal(0, Score);
        Assert.False(Showing("PausePopup"));
        Wait(2f);
        Assert.NotEmpty(FlyingFruit());

        // End game: the game-over popup.
        Do("back");
        Wait(0.6f);
        Do("tap EndGame");
        Wait(1.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Showing("PausePopup"));
        Assert.True(Showing("GameOverPopup"));
        Assert.False(Showing("PauseButton"));
        NoErrors();
    }
}
