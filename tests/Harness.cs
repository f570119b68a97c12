using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics and singletons, shared by the whole process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The starting values of PlayerData's and GameData's statics, read from a fresh load of
/// the game's assembly, so that a test can start from them as a new run does.</summary>
static class FreshStatics
{
    static readonly Dictionary<FieldInfo, object> start = Read();

    static Dictionary<FieldInfo, object> Read()
    {
        AssemblyLoadContext context = new AssemblyLoadContext("fresh", isCollectible: true);
        Assembly fresh = context.LoadFromAssemblyPath(typeof(PlayerData).Assembly.Location);
        Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
        const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (Type t in new[] { typeof(PlayerData), typeof(GameData) })
            foreach (FieldInfo f in t.GetFields(all).Where(f => !f.IsLiteral && !f.IsInitOnly))
                values[f] = fresh.GetType(t.FullName).GetField(f.Name, all).GetValue(null);
        context.Unload();
        return values;
    }

    public static void Reset()
    {
        foreach (KeyValuePair<FieldInfo, object> v in start) v.Key.SetValue(null, v.Value is Array a ? a.Clone() : v.Value);
    }
}

/// <summary>
/// Each test starts the game as a new run of the example would: its own PlayerPrefs file, the
/// game's static data at its starting values, a fresh scene built by the example's own code, and
/// the engine's first frame. Then it plays with the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    protected readonly List<string> output = new List<string>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Engine.Output = output.Add;
        FreshStatics.Reset();
        GoogleAnalytics.Client.Hits.Clear();
        EtceteraAndroid.lastSubject = null;
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        File.Delete(prefsFile);
    }

    /// <summary>Starts the example's game scene; a returning player was saved as not new, with coins.</summary>
    protected void Start(bool returning = false)
    {
        if (returning) File.WriteAllText(prefsFile, "newuser\tint\t1\ncoins\tint\t15000\n");
        GameScene.Load();
        Engine.Step(Player.FrameTime);
    }

    /// <summary>A later run of the example with the same saved data.</summary>
    protected void Restart()
    {
        FreshStatics.Reset();
        GameScene.Load();
        Engine.Step(Player.FrameTime);
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Player.Run(c);
    }

    protected void Wait(float seconds) { Engine.Run(seconds, Player.FrameTime); }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static GameObject Named(string name) { return Engine.Objects.FirstOrDefault(o => o.name == name); }

    protected static bool Showing(string name)
    {
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        return go != null && Player.OnScreen(go);
    }

    protected static string State { get { return Find<GameState>().state; } }

    protected static void NoErrors() { Assert.Empty(Engine.Errors); }

    /// <summary>From the start of a returning player's run to a round in "loop".</summary>
    protected void PlayRound()
    {
        Start(returning: true);
        Wait(3.5f);
        Do("tap Play");
        Wait(5.5f);
        Assert.Equal("loop", State);
    }

    /// <summary>Screen pixels of a world point.</summary>
    protected static Vector2 ScreenOf(Vector2 world) { return new Vector2(world.x + 640, world.y + 360); }

    protected static Vector2 Pivot { get { return ScreenOf(GameScene.BowPivot); } }

    /// <summary>The screen point a drag back from the pivot reaches to aim at the angle.</summary>
    protected static Vector2 Back(float angle, float pull)
    {
        float a = angle * (float)Math.PI / 180f;
        return Pivot - new Vector2((float)Math.Cos(a), (float)Math.Sin(a)) * pull;
    }

    /// <summary>Press on the bow, drag back along the aim by the pull, release: one shot.</summary>
    protected void Shoot(float angleDegrees, float pull = GameScene.FullPull)
    {
        Vector2 back = Back(angleDegrees, pull);
        Do($"press {Pivot.x} {Pivot.y}", $"drag {back.x} {back.y}", $"drag {back.x} {back.y}", $"release {back.x} {back.y}");
    }

    /// <summary>The angle from the bow to where the fruit will be when a full-pull arrow gets there.</summary>
    protected static float AngleTo(Fruit fruit)
    {
        Vector2 from = GameScene.BowPivot;
        Vector2 at = fruit.transform.position;
        Vector2 v = fruit.GetComponent<Rigidbody2D>().velocity;
        float speed = (150 + GameScene.FullPull) * GameData.ArrowSpeed;
        for (int i = 0; i < 3; i++)
            at = (Vector2)fruit.transform.position + v * ((at - from).magnitude / speed + 0.06f);
        return (float)(Math.Atan2(at.y - from.y, at.x - from.x) * 180 / Math.PI);
    }

    protected static IEnumerable<Fruit> FlyingFruit()
    {
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Fruit>()).Where(f => f != null && f.setActive);
    }
}
