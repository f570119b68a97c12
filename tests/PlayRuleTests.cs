/*
 * Checks the rules of a running round through the game's own objects: fruit pooling, the limit of
 * four power-ups and obstacles on screen, combo scoring, the bow's angle range and pull limit, and
 * the countdown. Most tests start a round with PlayRound, call Calm, then Launch or Place fruit by
 * kind index and Shoot, and read the results through Score, Arrows, Aim, Holder and the Pool's
 * counters. The countdown test starts from the menu instead and counts frames itself.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules rounds rest on, driven through the game's own objects in a running round.</summary>
public class PlayRuleTests : PlayTest
{
    /// <summary>
    /// This counts every object with that prefab path, active or not, so it tells how many
    /// instances exist, including those waiting in the pool.
    /// </summary>
    static int Made(string name) { return Engine.Objects.Count(o => o.name == "prefabs/FruitsPrefab/" + name); }

    /// <summary>
    /// Sends three identical drags to the point Back gives for this angle and pull; a press must
    /// already have been made for it to aim.
    /// </summary>
    void AimAt(float angle, float pull = 60)
    {
        Vector2 back = Back(angle, pull);
        Do("drag " + At(back), "drag " + At(back), "drag " + At(back));
    }

    [Fact]
    public void Pool_ReusesAnInactiveFruitOfTheSameName_MakesANewOneOtherwise()
    {
        PlayRound();
        Calm();
        // Kind 0 is the apple; while the first is still flying, a second launch has to create a
        // new instance.
        Fruit apple = Launch(0);
        Assert.Equal("prefabs/FruitsPrefab/Apple", apple.name);
        int apples = Made("Apple");
        Fruit second = Launch(0);
        Assert.NotSame(apple, second);
        Assert.Equal(apples + 1, Made("Apple"));
        // Waits up to 10 s (100 × 0.1 s) for the playfield to empty, so both apples can leave and
        // go inactive.
        for (int i = 0; i < 100 && FlyingFruit().Any(); i++) Wait(0.1f);
        Assert.False(apple.gameObject.activeSelf || second.gameObject.activeSelf, "thrown fruit leaves the screen and goes inactive");

        // With inactive apples in the pool, another apple is one of them, thrown again; a banana is new.
        int pooled = Pool.ItemClassContainer.Count;
        Fruit again = Launch(0);
        Assert.True(again == apple || again == second, "an inactive apple is reused");
        Assert.Equal(apples + 1, Made("Apple"));
        // A reused apple creates no new instance, so both the apple count and the pool's container
        // size stay the same.
        Assert.Equal(pooled, Pool.ItemClassContainer.Count);
        Wait(0.2f);
        Assert.True(again.rigidbdy.velocity.y > 0 && again.transform.position.y > -400, "the reused apple is thrown up");
        // Picks the first fruit among kinds 1 to 7 that has never been made, so its launch must
        // create one instance and grow the container by one.
        int other = Enumerable.Range(1, 7).First(i => Made(GameScene.FruitNames[i]) == 0);
        Assert.Equal("prefabs/FruitsPrefab/" + GameScene.FruitNames[other], Launch(other).name);
        Assert.Equal(1, Made(GameScene.FruitNames[other]));
        Assert.Equal(pooled + 1, Pool.ItemClassContainer.Count);
        NoErrors();
    }

    [Fact]
    public void PowerUps_OneOfAKind_AtMostFourOnScreen_CountFollowsHits()
    {
        PlayRound();
        Calm();
        // Only one fruit of each power-up kind may fly at a time, so the second BonusArrow launch
        // returns null.
        Assert.NotNull(Launch(BonusArrow));
        Assert.Null(Launch(BonusArrow));
        Assert.Single(Flying("BonusArrow"));
        Assert.NotNull(Launch(Inflator));
        Assert.NotNull(Launch(FreezeFruit));
        Assert.NotNull(Launch(LaserFruit));
        // With four already flying, the Tomato is refused, so the limit covers all these kinds
        // together.
        Assert.Null(Launch(Tomato));
        Assert.Equal(4, FlyingFruit().Count());
        Assert.Equal(4, Pool.currentPowerandObstacleparticleOnScreen);
        for (int i = 0; i < 100 && FlyingFruit().Any(); i++) Wait(0.1f);
        // The on-screen counter falls back to 0 as the launched fruit leave the screen.
        Assert.Equal(0, Pool.currentPowerandObstacleparticleOnScreen);

        // A power-up fruit shot down leaves the count once; the limit of four still holds after.
        Fruit bonus = Place(BonusArrow, -200, -150);
        // A placed power-up fruit counts at once, just as a launched one does.
        Assert.Equal(1, Pool.currentPowerandObstacleparticleOnScreen);
        Shoot(0);
        Wait(0.7f);
        Assert.False(bonus.setActive);
        // If the BonusArrow that was shot down still counted, only three of these five could fly;
        // four flying with the counter at four shows it left the count exactly once.
        foreach (int kind in new[] { Inflator, FreezeFruit, BonusArrow, LaserFruit, Tomato }) Launch(kind);
        Assert.Equal(4, FlyingFruit().Count());
        Assert.Equal(4, Pool.currentPowerandObstacleparticleOnScreen);
        NoErrors();
    }

    [Fact]
    public void Combo_CountsOnlyFruit_PowerUpsAndTomatoDoNot()
    {
        PlayRound();
        Calm();
        // Fruit and bonus arrow on one arrow: 50 each, three arrows back, no combo.
        Place(0, -250, -150);
        // Placed on one line at y = -150 so that a single arrow shot at angle 0 passes through
        // both.
        Place(BonusArrow, -50, -150);
        Shoot(0);
        Wait(0.7f);
        Assert.Equal(100, Score);
        // 20 arrows to start, minus 1 shot, plus 3 given back for the BonusArrow, makes 22.
        Assert.Equal(20 - 1 + 3, Arrows);
        // No combo clip appears here, so the bonus arrow does not count toward a combo.
        Assert.Null(Find<MultipleHitClip>());

        // Fruit, tomato, fruit: the tomato scores nothing and the combo is of two.
        Place(1, -250, -150);
        Place(Tomato, -100, -150);
        Place(2, 50, -150);
        Shoot(0);
        // At 0.55 s the combo has vibrated once and its clip reads "2", because the two fruit
        // count and the tomato does not.
        Wait(0.55f);
        Assert.Equal(1, Engine.VibrateCount);
        Assert.Equal("2", Find<MultipleHitClip>().transform.FindChild("Text").GetComponent<Text>().text);
        // This shot adds 200 to the earlier 100; by 0.75 s the arrows are back at 22, so this shot
        // gave back as many arrows as it cost.
        Assert.Equal(100 + 200, Score);
        Wait(0.2f);
        Assert.Equal(22, Arrows);
        NoErrors();
    }

    [Fact]
    public void Bow_TurnsOnlyBetweenMinus50And70_AndOnlyFromAPressOnItsControlRange()
    {
        PlayRound();
        Calm();
        // Aiming starts only from a press on the bow's pivot.
        Do("press " + At(Pivot));
        AimAt(30);
        Assert.Equal(30, Aim(), 0);
        // 80 lies above 70 and -60 below -50, so both are ignored and the aim stays at 30; 65 and
        // -45 are inside the range and are taken.
        AimAt(80);
        Assert.Equal(30, Aim(), 0);
        AimAt(-60);
        Assert.Equal(30, Aim(), 0);
        AimAt(65);
        Assert.Equal(65, Aim(), 0);
        AimAt(-45);
        Assert.Equal(-45, Aim(), 0);
        Do("release " + At(Back(-45, 60)));
        Vector2 v = Assert.Single(ArrowsIn(true)).rigidbdy.velocity;
        // The arrow's velocity angle, from atan2 in degrees, has to match the last aim of -45°.
        Assert.Equal(-45, Math.Atan2(v.y, v.x) * 180 / Math.PI, 0);
        Wait(0.7f);

        // A press away from the bow neither aims nor shoots, even dragged over the bow.
        int sounds = Sounds("arrow");
        // A press far from the pivot, followed by a drag over the bow, leaves the aim at -45 and
        // the holder unpulled.
        Do("press 640 600");
        AimAt(20);
        Assert.Equal(-45, Aim(), 0);
        Assert.Equal(0, Holder.localPosition.x, 1);
        Do("release " + At(Back(20, 60)));
        Assert.Empty(ArrowsIn(true));
        Wait(0.7f);
        Assert.Equal(sounds, Sounds("arrow"));
        // 19 is the 20 at start minus only the first shot; the second release played no "arrow"
        // sound and shot no arrow.
        Assert.Equal(19, Arrows);
        NoErrors();
    }

    [Fact]
    public void Bow_PullStopsAtTheFullPull_AndALongerPullShootsFaster()
    {
        PlayRound();
        Do("press " + At(Pivot));
        AimAt(0, 200);
        // A 200 pull is clamped, so the holder stops at -FullPull.
        Assert.Equal(-GameScene.FullPull, Holder.localPosition.x, 1);
        Do("release " + At(Back(0, 200)));
        // Speed is (150 + pull) × ArrowSpeed; a 40 pull, for example, gives 190 × ArrowSpeed.
        Assert.Equal((150 + GameScene.FullPull) * GameData.ArrowSpeed, Assert.Single(ArrowsIn(true)).rigidbdy.velocity.magnitude, 0);
        Wait(0.7f);

        Do("press " + At(Pivot));
        AimAt(0, 40);
        Assert.Equal(-40, Holder.localPosition.x, 1);
        Do("release " + At(Back(0, 40)));
        Assert.Equal((150 + 40) * GameData.ArrowSpeed, Assert.Single(ArrowsIn(true)).rigidbdy.velocity.magnitude, 0);
        NoErrors();
    }

    [Fact]
    public void Countdown_ShowsThreeThenTwoThenOne_ThenStartsTheRound()
    {
        Start(returning: true);
        Wait(3.5f);
        Do("tap Play");
        // For each counter icon, the frame index at which it first grows past scale 0.05; -1 means
        // it has not shown yet.
        int[] shown = { -1, -1, -1 };
        int frame = 0;
        // 600 frames at the 60 per second the division below assumes is a 10 s limit; frame ends
        // at the first frame where the round loop runs.
        for (; frame < 600 && State != "loop"; frame++)
        {
            Frame();
            for (int i = 0; i < 3; i++)
            {
                GameObject icon = Named("counter_" + (i + 1));
                if (shown[i] < 0 && icon != null && icon.transform.localScale.x > 0.05f) shown[i] = frame;
            }
        }
        Assert.Equal("loop", State);
        // Index 2 is counter_3, so the order expected is 3, then 2, then 1, and then the round.
        Assert.True(shown[2] >= 0 && shown[2] < shown[1] && shown[1] < shown[0] && shown[0] < frame,
            "counter_3 at " + shown[2] + ", counter_2 at " + shown[1] + ", counter_1 at " + shown[0] + ", loop at " + frame);
        // Each gap should be about 0.8 s, for example 48 frames / 60 = 0.8, checked to one decimal
        // place.
        Assert.Equal(0.8, (shown[1] - shown[2]) / 60.0, 1);
        Assert.Equal(0.8, (shown[0] - shown[1]) / 60.0, 1);
        Assert.Equal(0.8, (frame - shown[0]) / 60.0, 1);
        NoErrors();
    }
}
