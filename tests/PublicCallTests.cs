/*
 * Calls the game's public methods and helpers directly, through "call" commands, reflection or
 * component references, and checks what they leave behind: achievement slots, spawn times from the
 * fruit and power-up emitters, tween and popup effects, the event demo scene, the random helpers,
 * a two-key dictionary and singleton lookup. Watch steps the engine frame by frame and stamps each
 * newly flying fruit with Time.time and its short name; QuietRound gives the spawner test a round
 * whose own emitters are stopped and whose playfield is empty, so every fruit seen comes from the
 * test's own calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The public calls and helpers: run as another script would call them.</summary>
public class PublicCallTests : GameTest
{
    /// <summary>
    /// Keeps the text after the last '/', so "prefabs/FruitsPrefab/Apple" becomes "Apple"; with no
    /// slash, LastIndexOf gives -1 and the whole name is kept.
    /// </summary>
    static string Short(string name) { return name.Substring(name.LastIndexOf('/') + 1); }

    /// <summary>Runs frame by frame and records each fruit as it comes into play: (time, name).</summary>
    static List<(float t, string name)> Watch(float seconds)
    {
        // Fruit already flying are put in the seen set first, so they are not reported as new.
        HashSet<Fruit> seen = new HashSet<Fruit>(FlyingFruit());
        List<(float, string)> spawns = new List<(float, string)>();
        // The step count is seconds / FrameTime, rounded; with a frame time of 1/60 s, for
        // example, 3 s gives 180 steps.
        for (int i = 0; i < (int)Math.Round(seconds / Player.FrameTime); i++)
        {
            Engine.Step(Player.FrameTime);
            List<Fruit> now = FlyingFruit().ToList();
            // A fruit counts as new when it was absent in the previous frame, so a pooled fruit
            // thrown again after leaving the field is reported again.
            foreach (Fruit f in now) if (!seen.Contains(f)) spawns.Add((Time.time, Short(f.name)));
            seen = new HashSet<Fruit>(now);
        }
        return spawns;
    }

    /// <summary>A round with the round's own emitters stopped and the playfield empty.</summary>
    void QuietRound()
    {
        PlayRound();
        Do("call FruitEmitter.stopFruitMachine", "call FruitsPowerUps.stopFruitMachine", "call PowerUpsAndPumpkinEmitter.stopAllPowerFruitsEmitting");
        ClearField();
    }

    void ClearField()
    {
        // Waits up to 10 s (20 × 0.5 s) and then fails if anything is still flying.
        for (int i = 0; i < 20 && FlyingFruit().Any(); i++) Wait(0.5f);
        Assert.Empty(FlyingFruit());
    }

    static int Stat(int slot) { return PlayerData.achievementstat[slot]; }

    [Fact]
    public void AchievementSlotTurnsOneOnceItsConditionHolds_AndStays()
    {
        Start(returning: true);
        // slot (checked by achievementCheck<slot>), its counter, a value that falls short, one that holds
        var rows = new (int slot, string counter, int shortOf, int holds)[]
        {
            (2, "watermelon2XsingleArrow", 0, 1), (3, "coconut2XsingleArrow", 0, 1), (4, "hitfreeze", 0, 1),
            (5, "hitinflator", 0, 1), (6, "fruitCombo2X", 0, 1), (7, "Watermelon", 19, 20), (8, "Cocunut", 20, 21),
            (9, "Orange", 19, 20), (10, "Apple", 200, 201), (11, "hittime", 0, 1), (12, "Banana", 30, 31),
            (13, "hitarrow", 0, 1), (14, "hittomoto", 0, 1), (16, "totalFruitHitinaGamePlay", 149, 150),
            (17, "_currentSessionScore", 1499, 1500), (18, "_currentSessionScore", 2999, 3000),
            (19, "_currentSessionScore", 4999, 5000), (22, "hitlaser", 0, 1), (25, "totalFruitHitinaGamePlay", 174, 175),
            (26, "totalFruitHitinaGamePlay", 199, 200), (27, "_currentSessionScore", 14999, 15000),
            (28, "fruitCombo5X", 0, 1), (29, "_currentSessionScore", 20000, 20001), (30, "_currentSessionScore", 24999, 25000),
        };
        // For each row the counter is set by reflection to the short value (slot must be 0), then
        // to the holding value (slot turns 1), then to 0 (slot must stay 1); slot 7, for example,
        // runs Watermelon at 19, then 20, then 0.
        foreach (var r in rows)
        {
            FieldInfo counter = typeof(PlayerData).GetField(r.counter, BindingFlags.Static | BindingFlags.NonPublic);
            string call = "call ScoreHelper.achievementCheck" + r.slot;
            counter.SetValue(null, r.shortOf);
            Do(call);
            Assert.True(Stat(r.slot) == 0, "slot " + r.slot + " before its condition");
            counter.SetValue(null, r.holds);
            Do(call);
            Assert.True(Stat(r.slot) == 1, "slot " + r.slot + " once its condition holds");
            counter.SetValue(null, 0);
            Do(call);
            Assert.True(Stat(r.slot) == 1, "slot " + r.slot + " stays");
            // Zeroing the counter again matters because several rows share the same counter, such
            // as _currentSessionScore and totalFruitHitinaGamePlay.
            counter.SetValue(null, 0);
        }

        // A fresh array, so only the combined check below can set slots.
        PlayerData.achievementstat = new int[32];
        PlayerData._currentSessionScore = 3000;
        PlayerData.hitfreeze = PlayerData.hitinflator = PlayerData.hitarrow = PlayerData.hittomoto = PlayerData.hitlaser = 1;
        PlayerData.watermelon2XsingleArrow = 1;
        // With a score of 3000 and the five hit counters at 1, slots 17 and 18 (1500 and 3000) and
        // the hit slots turn on; slot 2 stays 0 even though watermelon2XsingleArrow holds.
        Do("call ScoreHelper.achievmentCheckWhileGamePlay");
        int[] set = { 4, 5, 13, 14, 17, 18, 22 };
        for (int s = 0; s < 32; s++) Assert.True(Stat(s) == (set.Contains(s) ? 1 : 0), "slot " + s + " after the game-play check");
        NoErrors();
    }

    [Fact]
    public void Spawners_NamedFruitAppearAtTheirTimes_StopCallsCancelPending()
    {
        QuietRound();
        // Three quiet seconds confirm that no emitter is still running.
        Assert.Empty(Watch(3f));

        // Waves of up to three fruit, 0.5 s apart, every 2 s from 1 s; stopped in the middle of a wave.
        float t0 = Time.time;
        Do("call FruitEmitter.startFruitMachine 1 2");
        var fruit = Watch(15.75f);
        Do("call FruitEmitter.stopFruitMachine");
        Assert.NotEmpty(fruit);
        // Groups fruit by wave index floor((t - t0 - 1) / 2); a fruit at t0 + 3.5, for example,
        // gives floor(1.25) = 1.
        foreach (var wave in fruit.GroupBy(f => (int)Math.Floor((f.t - t0 - 1) / 2)))
        {
            Assert.True(wave.Count() <= 3);
            foreach (var f in wave)
            {
                float intoWave = f.t - t0 - 1 - 2 * wave.Key;
                // Within a wave each fruit must land 0.5, 1 or 1.5 s in, within 0.05 s.
                Assert.True(new[] { 0.5f, 1f, 1.5f }.Any(d => Math.Abs(intoWave - d) < 0.05f), "fruit " + intoWave + " s into its wave");
                Assert.Contains(f.name, GameScene.FruitNames);
            }
        }
        // Nothing may spawn for 4 s after the stop, so the spawns still pending were cancelled.
        Assert.Empty(Watch(4f));
        ClearField();

        // FruitsPowerUps: a timer fruit at 2 s, a pumpkin at 4 s (after the pool's extra wait, zeroed by the timer fruit).
        t0 = Time.time;
        Do("call FruitsPowerUps.timerFruit 1 1 2 2", "call FruitsPowerUps.PumpkinGenerator 1 2 4 4");
        var powers = Watch(5.5f).Select(f => (t: f.t - t0, f.name)).ToList();
        Assert.Equal(new[] { "timerfruit", "EvilPumpkin" }, powers.Select(p => p.name));
        Assert.InRange(powers[0].t, 2f, 2.05f);
        Assert.InRange(powers[1].t, 4f, 4.05f);
        ClearField();
        // Starting both generators and stopping them at once cancels both, so nothing appears for
        // 3 s.
        Do("call FruitsPowerUps.timerFruit 1 1 1 1", "call FruitsPowerUps.PumpkinGenerator 1 2 1 1", "call FruitsPowerUps.stopFruitMachine");
        Assert.Empty(Watch(3f));

        // PowerUpsAndPumpkinEmitter: each emitter takes the next delays of the shared pool; PumpkinGenerator pumpkins at once.
        PowerUpsAndPumpkinEmitter emitter = Find<PowerUpsAndPumpkinEmitter>();
        // The private array is read through reflection; since it is the same array object, the
        // count below sees the delays the calls consumed.
        int[] pool = (int[])typeof(PowerUpsAndPumpkinEmitter).GetField("fruitsInvokingTimeArray", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(emitter);
        // The first five positive delays are the ones the five calls below take, in call order.
        int[] delays = pool.Where(d => d > 0).Take(5).ToArray();
        int left = pool.Count(d => d > 0);
        t0 = Time.time;
        string[] calls = { "PumpkinEmitter", "freezeFruitEmitter", "inflateFruitEmitter", "timerFruitFruitEmitter", "deflectorFruitEmitter" };
        foreach (string c in calls) Do("call PowerUpsAndPumpkinEmitter." + c + " 0 1 0 0");
        Do("call PowerUpsAndPumpkinEmitter.PumpkinGenerator 0 5 0 0");
        // The five calls used up exactly five positive delays.
        Assert.Equal(left - 5, pool.Count(d => d > 0));
        // Watches until the largest delay plus half a second, so every timed spawn falls inside.
        var timed = Watch(delays.Max() + 0.5f).Select(f => (t: f.t - t0, f.name)).ToList();
        Assert.Equal("EvilPumpkin", timed[0].name);
        Assert.InRange(timed[0].t, 0f, 1.05f);
        string[] names = { "EvilPumpkin", "Freeze", "inflator", "timerfruit", "BonusArrow" };
        // Zip pairs each name with its delay; sorted by delay, the names give the order the rest
        // must appear in. Delays of 3 and 1, for example, would put the second name first.
        Assert.Equal(names.Zip(delays).OrderBy(p => p.Second).Select(p => p.First), timed.Skip(1).Select(p => p.name));
        for (int i = 0; i < 5; i++)
            Assert.Contains(timed, p => p.name == names[i] && p.t >= delays[i] && p.t < delays[i] + 0.05f);

        foreach (string c in calls) Do("call PowerUpsAndPumpkinEmitter." + c + " 0 1 0 0");
        Do("call PowerUpsAndPumpkinEmitter.stopAllPowerFruitsEmitting");
        // Restarting all five and then stopping them leaves nothing for 90 s.
        Assert.Empty(Watch(90f));
        NoErrors();
    }

    [Fact]
    public void Effects_TransitionChain_ValueCount_Line_FontColour_Popups_Clips_Fade()
    {
        Start(returning: true);
        Wait(3.5f);
        // Transition: moves and scales call back, rotate does not; shake ends at (1, 1); deflect slides out and is destroyed.
        GameObject mover = new GameObject("Mover", typeof(RectTransform));
        mover.transform.position = new Vector3(100, 50, 0);
        Transition t = mover.AddComponent<Transition>();
        // One frame step lets the new component start before it is used.
        Engine.Step(Player.FrameTime);
        int calls = 0;
        t.callBack = () => calls++;
        t.moveToY(200);
        Wait(0.6f);
        Assert.Equal(200f, mover.transform.position.y, 1);
        t.moveBackY();
        Wait(0.6f);
        Assert.Equal(50f, mover.transform.position.y, 1);
        t.scaleTo(0.3f, new Vector2(2, 2));
        Wait(0.4f);
        Assert.Equal(2f, mover.transform.localScale.x, 2);
        // moveToY, moveBackY and scaleTo each called back once; scaleToBack makes 4, and the
        // rotate, shake and deflect that follow leave it at 4.
        Assert.Equal(3, calls);
        t.scaleToBack(0.3f, 1.5f, 0.5f);
        Wait(0.4f);
        Assert.Equal(new Vector2(1.5f, 0.5f), (Vector2)mover.transform.localScale);
        Assert.Equal(4, calls);
        t.rotateTo(90, 0.2f);
        Wait(0.3f);
        Assert.Equal(90f, mover.transform.eulerAngles.z, 1);
        t.shakeEffect();
        Wait(0.05f);
        // The shake first moves the object to a negative x and ends with it at (1, 1).
        Assert.True(mover.transform.position.x < 0);
        Wait(2.5f);
        Assert.Equal(new Vector2(1, 1), (Vector2)mover.transform.position);
        // The deflect reaches x = 0 by 0.5 s, slides out past -10 by 1.05 s and is destroyed by
        // 1.55 s, where the Unity null check turns true.
        t.deflectingTransitionEffectX(0.2f);
        Wait(0.5f);
        Assert.Equal(0f, mover.transform.position.x, 1);
        Wait(0.55f);
        Assert.True(mover != null && mover.transform.position.x < -10, "the hold ends in the slide out");
        Wait(0.5f);
        Assert.True(mover == null);
        Assert.Equal(4, calls);

        // TransitionHandler.moveMyTransformY takes a moved object back to where it started.
        GameObject panel = new GameObject("Panel", typeof(RectTransform));
        panel.transform.position = new Vector3(0, 40, 0);
        TransitionHandler handler = panel.AddComponent<TransitionHandler>();
        Engine.Step(Player.FrameTime);
        // Moves to 400, then moveMyTransformY brings the panel back to its starting 40.
        handler.moveY(0.2f, 400, LeanTweenType.linear, false);
        Wait(0.3f);
        handler.moveMyTransformY(0.2f, LeanTweenType.linear);
        Wait(0.3f);
        Assert.Equal(40f, panel.transform.position.y, 1);

        // ShakeEffect shakes the camera and leaves it at (1, 1).
        Do("call ShakeEffect.shakeEffect");
        Wait(0.05f);
        Assert.True(Named("MainCamera").transform.position.x < 0);
        Wait(2.5f);
        Assert.Equal(new Vector2(1, 1), (Vector2)Named("MainCamera").transform.position);

        // TransitionHandler.valueTransition counts a Text up in whole numbers.
        Text score = Named("SettingsTitle").GetComponent<Text>();
        // The Logo's handler drives a Text on another object, counting 0 to 250 over 1 s: at 0.5 s
        // the value lies strictly between, and at 1.1 s it reads exactly "250".
        Named("Logo").GetComponent<TransitionHandler>().valueTransition(0, 250, 1f, score.gameObject);
        Wait(0.5f);
        Assert.InRange(int.Parse(score.text), 1, 249);
        Wait(0.6f);
        Assert.Equal("250", score.text);

        // TextHandler.changeFontColor colours a label; a missing one is passed over.
        Persistent<TextHandler>.Instance.changeFontColor(score, new Color32(255, 0, 0, 255));
        Assert.Equal(new Color(1, 0, 0, 1), score.color);
        // A null label must raise no error, which the closing NoErrors checks.
        Persistent<TextHandler>.Instance.changeFontColor(null, new Color32(255, 0, 0, 255));

        // GenericPopUPHandler's other messages show their texts.
        GenericPopUPHandler popup = Persistent<GenericPopUPHandler>.Instance;
        // Each row holds the show call, the expected title, the Comment1 text and the object that
        // must be showing.
        var messages = new (Action show, string title, string text, string shown)[]
        {
            (() => popup.activateGenericPopUp("Inflator", "8"), "Inflate", "\n8 seconds", "GenericText"),
            (() => popup.activateTimerPopUp("Timer", "10"), "Timer", "10 seconds", "TimerText"),
            (() => popup.activatemaxedOutPopUp("Freeze", "Maxed out"), "Freeze", "", "Comment2"),
            (() => popup.activateCustomisedComment("Hello", "A comment"), "Hello", "A comment", "Title"),
            (() => popup.activatecoinPurchasePopup("Coins", "500"), "Coins", "500 coins credited", "Title"),
        };
        foreach (var m in messages)
        {
            m.show();
            Wait(0.4f);
            Assert.True(Showing("GenericPanel"), m.title);
            Assert.Equal(m.title, Named("Title").GetComponent<Text>().text);
            Assert.Equal(m.text, Named("Comment1").GetComponent<Text>().text);
            Assert.True(Showing(m.shown), m.shown);
        }
        // The maxed-out message goes to Comment2 while Comment1 stays empty.
        Assert.Equal("Maxed out", Named("Comment2").GetComponent<Text>().text);

        // StarsParticleHandler plays its child particles.
        GameObject stars = new GameObject("Stars");
        // The particles are built as children of stars so the handler has something to play.
        Build.Particles("twinkle", stars.transform);
        StarsParticleHandler starsHandler = stars.AddComponent<StarsParticleHandler>();
        starsHandler.playAnimation();
        Assert.True(starsHandler.isPlaying());

        // In a round: the pool's clips, the laser's line, the screen fade.
        Do("tap Play");
        Wait(5.5f);
        Assert.Equal("loop", State);
        // ObjectClassPool's clips: a score number, a white extended-time number that floats up and goes, a timer splash.
        ObjectClassPool pool = Persistent<ObjectClassPool>.Instance;
        GameObject clip = pool.createTextClip(new Vector2(10, 20), 150);
        Assert.Equal("150", clip.transform.FindChild("Text").GetComponent<Text>().text);
        Assert.Equal(new Vector2(10, 20), (Vector2)clip.transform.position);
        // The extended-time clip is white, floats to between 101 and 199 by 0.5 s, and is
        // destroyed by 1.2 s.
        pool.createTimerExtendedClip(new Vector2(0, 100), 5);
        GameObject extended = Engine.Objects.Last(o => o.GetComponent<MultipleHitClip>() != null);
        Assert.Equal("5", extended.transform.FindChild("Text").GetComponent<Text>().text);
        Assert.Equal(new Color(1, 1, 1, 1), extended.transform.FindChild("Text").GetComponent<Text>().color);
        Wait(0.5f);
        Assert.InRange(extended.transform.position.y, 101f, 199f);
        Wait(0.7f);
        Assert.True(extended == null);
        // Even with a null first argument, the splash appears at the given (30, 40) and plays.
        pool.createTimerSplash(null, 30, 40);
        GameObject hit = Engine.Objects.Last(o => o.name.EndsWith("TimerHit"));
        Assert.Equal(new Vector2(30, 40), (Vector2)hit.transform.position);
        Assert.True(hit.transform.FindChild("splash").GetComponent<ParticleSystem>().isPlaying);

        // linerenderer: the laser's line follows both its ends.
        Persistent<Laser>.Instance.turnOnLaser();
        Named("LaserEnd").transform.position = new Vector3(300, 120, 0);
        Named("Beam").transform.position = new Vector3(-400, -100, 0);
        Engine.Step(Player.FrameTime);
        LineRenderer line = Named("Beam").GetComponent<LineRenderer>();
        // Both line points take the ends' x and y with z set to 1.
        Assert.Equal(new Vector3(-400, -100, 1), line.GetPosition(0));
        Assert.Equal(new Vector3(300, 120, 1), line.GetPosition(1));

        // ScreenFadehandler fades to black and keeps the panel, then clears it away.
        Image fade = Named("ScreenFade").GetComponent<Image>();
        // With true the panel stays showing at alpha 1; the clear then fades it to 0 and hides it.
        Persistent<ScreenFadehandler>.Instance.screenFadeToBlack(true);
        Wait(0.9f);
        Assert.Equal(1f, fade.color.a, 2);
        Assert.True(Showing("ScreenFade"));
        Persistent<ScreenFadehandler>.Instance.screenFadeToClear();
        Wait(0.9f);
        Assert.Equal(0f, fade.color.a, 2);
        Assert.False(Showing("ScreenFade"));
        NoErrors();
    }

    [Fact]
    public void EventDemo_TapRecoloursAll_FartherLater_JWhileTappingMakesThemJump()
    {
        // The event demo is its own scene with five cubes, loaded here without the game.
        EventsScene.Load();
        Engine.Step(Player.FrameTime);
        GameObject[] cubes = Enumerable.Range(1, 5).Select(i => Named("Cube" + i)).ToArray();
        Color[] before = cubes.Select(c => c.GetComponent<Renderer>().material.color).ToArray();
        // A cube counts as changed once its material colour differs from the snapshot.
        Func<int, bool> changed = i => !cubes[i].GetComponent<Renderer>().material.color.Equals(before[i]);

        // The colour change spreads outward from Cube1: Cube1 by 0.15 s, Cube2 by 0.45 s with
        // Cube5 not yet, and all five by 1.05 s.
        Do("tap Cube1");
        Wait(0.15f);
        Assert.True(changed(0));
        Assert.False(changed(1));
        Wait(0.3f);
        Assert.True(changed(1));
        Assert.False(changed(4));
        Wait(0.6f);
        Assert.True(Enumerable.Range(0, 5).All(changed));

        float[] heights = cubes.Select(c => c.transform.position.y).ToArray();
        // A tap while J is held makes all five cubes rise more than 0.3 within 0.5 s.
        Do("hold J", "tap Cube3", "letgo J");
        Wait(0.5f);
        for (int i = 0; i < 5; i++) Assert.True(cubes[i].transform.position.y > heights[i] + 0.3f, "Cube" + (i + 1) + " jumps");
        NoErrors();
    }

    [Fact]
    public void RandomLetter_Ranges_MultiKeyDictionary_TwoKeyLookUps()
    {
        // 400 draws per helper are enough for each to reach all its values; getRandomNumber(3, 7)
        // leaves out 7, giving only 3 to 6.
        var letters = Enumerable.Range(0, 400).Select(_ => RandomLetter.GetLetter()).ToList();
        Assert.Equal(new[] { 'a', 'b' }, letters.Distinct().OrderBy(c => c));
        var digits = Enumerable.Range(0, 400).Select(_ => RandomLetter.getRandomNumber()).Distinct().OrderBy(n => n);
        Assert.Equal(Enumerable.Range(0, 10), digits);
        var ranged = Enumerable.Range(0, 400).Select(_ => RandomLetter.getRandomNumber(3, 7)).Distinct().OrderBy(n => n);
        Assert.Equal(new[] { 3, 4, 5, 6 }, ranged);
        int[] n = RandomLetter.getNRandomNumber(-5, 5, 50);
        Assert.Equal(50, n.Length);
        Assert.All(n, v => Assert.InRange(v, -5, 4));
        // The ranges exclude their upper bound, so getRandomXposition(-240, -120) gives -240 to
        // -121 and getNRandomNumber(-5, 5, 50) gives 50 values from -5 to 4.
        Assert.All(Enumerable.Range(0, 100).Select(_ => RandomLetter.getRandomXposition(-240, -120)), v => Assert.InRange(v, -240, -121));
        Assert.Equal(new[] { -1, 1 }, Enumerable.Range(0, 300).Select(_ => RandomLetter.getRandomNegativeOrPositive()).Distinct().OrderBy(v => v));

        // Indexing by the first key yields an inner dictionary; reading "plum" adds an empty
        // entry, taking Count from 2 to 3, while ContainsKey with a missing first key adds
        // nothing.
        var table = new MultiKeyDictionary<string, int, string>();
        table["apple"][1] = "one";
        table["apple"][2] = "two";
        table["pear"][1] = "uno";
        Assert.Equal("two", table["apple"][2]);
        Assert.Equal("uno", table["pear"][1]);
        Assert.True(table.ContainsKey("apple", 1));
        Assert.False(table.ContainsKey("pear", 2));
        Assert.False(table.ContainsKey("plum", 1));
        Assert.Equal(2, table.Count);
        Assert.Empty(table["plum"]);
        Assert.Equal(3, table.Count);
    }

    [Fact]
    public void Singleton_LookedUpBeforeItsAwake_StaysTheOne()
    {
        // In a fresh scene, Instance returns the component as soon as it is added, before its
        // Awake has run.
        Engine.NewScene();
        SaveAndLoad loader = new GameObject("SaveAndLoad").AddComponent<SaveAndLoad>();
        Assert.Same(loader, Persistent<SaveAndLoad>.Instance);
        Engine.LoadScene();
        Engine.Step(Player.FrameTime);
        // After the scene loads and a frame passes, the same component is still alive and still
        // the instance.
        Assert.True(loader != null, "its own Awake kept it");
        Assert.Same(loader, Persistent<SaveAndLoad>.Instance);
    }
}
