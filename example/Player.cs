/*
 * Turns typed command lines into engine input and text reports. Run splits a line into words and
 * dispatches on the first one. Tap, back, key, press, drag and release each advance one frame
 * through Frame, wait advances the given seconds, and the other commands advance no time. Number,
 * Key, Call and Argument signal bad input with FormatException, which Run catches and prints after
 * "?". Look builds its report from a status line, a tree of visible objects from the recursive
 * Describe and Item, and the objects in motion. OnScreen is shared by Look, Describe and Tap, so
 * what is listed matches what can be tapped.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of play: a player's typed commands become taps, keys and pointer moves on the
/// engine stand-in, game time passes only while a command runs, and look prints what the player
/// would see.
/// </summary>
public static class Player
{
    /// <summary>
    /// One frame is about 0.0167 s.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public const string Help =
        "commands:\n" +
        "  tap <name>                 tap a button by its object's name (an object without one gets OnMouseDown)\n" +
        "  back                       press the back key\n" +
        "  key <Key>                  press another key (A..Z, Space, Return, Escape)\n" +
        "  hold <Key> | letgo <Key>   hold a key down across other commands, then let it go\n" +
        "  press <x> <y>              press the pointer at screen pixels (0 0 is the bottom left, 1280 720 the top right)\n" +
        "  drag <x> <y>               move the pressed pointer\n" +
        "  release <x> <y>            let the pointer go\n" +
        "  wait <seconds>             let game time run\n" +
        "  look                       print what is on screen\n" +
        "  call <Type>.<method> [args...]   call a public method, as another script would\n" +
        "  help | quit\n" +
        "Each tap, key and pointer command takes one frame (1/60 s).";

    /// <summary>Runs one command line; false when the player quits.</summary>
    public static bool Run(string line)
    {
        // Empty entries are dropped, so "tap   Play" gives ["tap", "Play"]. A blank line or one
        // starting with "#" does nothing and keeps the session going.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string command = words[0].ToLowerInvariant();
        try
        {
            switch (command)
            {
                case "quit": return false;
                case "help": Engine.Print(Help); break;
                case "look": Engine.Print(Look()); break;
                case "wait": Engine.Run(Number(words, 1)); break;
                // Rejoins the remaining words with single spaces, so names such as "freezesplash
                // 1" can be tapped.
                case "tap": Tap(string.Join(" ", words.Skip(1))); Frame(); break;
                case "back": Engine.PressKey(KeyCode.Escape); Frame(); break;
                case "key": Engine.PressKey(Key(words)); Frame(); break;
                // Hold and letgo change the key state without stepping a frame. A held key stays
                // down across later commands until letgo.
                case "hold": Engine.HoldKey(Key(words), true); break;
                case "letgo": Engine.HoldKey(Key(words), false); break;
                case "press": Engine.PointerDown(Point(words)); Frame(); break;
                case "drag": Engine.PointerMove(Point(words)); Frame(); break;
                case "release": Engine.PointerUp(Point(words)); Frame(); break;
                case "call": Call(words); break;
                default: Engine.Print("unknown command '" + words[0] + "'; type help"); break;
            }
        }
        catch (FormatException e)
        {
            Engine.Print("? " + e.Message);
        }
        // Returns false once the game itself has asked to quit, even after an ordinary command.
        return !Engine.QuitRequested;
    }

    static void Frame() { Engine.Step(FrameTime); }

    static float Number(string[] words, int index)
    {
        // Parses with the invariant culture, so "0.5" works in any locale. "wait" without a number
        // throws "wait needs a number".
        if (words.Length <= index || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            throw new FormatException(words[0] + " needs a number");
        return value;
    }

    /// <summary>
    /// "press 640 360" gives Vector2(640, 360).
    /// </summary>
    static Vector2 Point(string[] words) { return new Vector2(Number(words, 1), Number(words, 2)); }

    static KeyCode Key(string[] words)
    {
        // Matching ignores case, so "space" gives KeyCode.Space. Enum.TryParse also accepts
        // numeric strings.
        if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode key)) throw new FormatException("no key named '" + (words.Length < 2 ? "" : words[1]) + "'");
        return key;
    }

    /// <summary>
    /// Tests only the object's pivot point, not its size. If Screen.width is 1280, x must be
    /// between -640 and 640, and neither lossy scale x nor y may be zero.
    /// </summary>
    public static bool OnScreen(GameObject go)
    {
        Vector3 p = go.transform.position;
        Vector3 s = go.transform.lossyScale;
        return Math.Abs(p.x) <= UnityEngine.Screen.width / 2f && Math.Abs(p.y) <= UnityEngine.Screen.height / 2f && s.x != 0 && s.y != 0;
    }

    /// <summary>A button is tapped only when it is active, enabled, interactable and on screen.</summary>
    public static void Tap(string name)
    {
        // Several objects can match, for example the four shop buttons that share a name.
        GameObject[] found = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy && o.hideFlags == HideFlags.None).ToArray();
        if (found.Length == 0)
        {
            Engine.Print("tap: nothing named '" + name + "' is showing");
            return;
        }
        // Prefers the first match that has a Button and is on screen. Otherwise it takes the first
        // match, which may then be reported as off screen or not responding.
        GameObject target = found.FirstOrDefault(o => o.GetComponent<Button>() != null && OnScreen(o)) ?? found[0];
        Button button = target.GetComponent<Button>();
        if (button == null)
        {
            Engine.Print("tap " + name);
            target.SendMessage("OnMouseDown");
            return;
        }
        // Being off screen is checked before enabled and interactable, so an off-screen disabled
        // button reports only that it is off screen.
        if (!OnScreen(target)) Engine.Print("tap: " + name + " is off the screen");
        else if (!button.enabled || !button.interactable) Engine.Print("tap: " + name + " does not respond");
        else
        {
            Engine.Print("tap " + name);
            button.onClick.Invoke();
        }
    }

    /// <summary>call Type.method args: a static method, or one of the type's active object.</summary>
    static void Call(string[] words)
    {
        // "Menu.rateUs" splits into two parts. A name with more dots gives more parts and is
        // rejected.
        string[] target = words.Length > 1 ? words[1].Split('.') : new string[0];
        if (target.Length != 2) throw new FormatException("call needs Type.method");
        Type type = typeof(GameLoop).Assembly.GetType(target[0]);
        if (type == null) throw new FormatException("no type " + target[0]);
        string[] args = words.Skip(2).ToArray();
        // Matches on name and argument count only. When overloads have the same count, the first
        // one returned wins, whatever its parameter types.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == args.Length);
        if (method == null) throw new FormatException("no public " + target[0] + "." + target[1] + " with " + args.Length + " arguments");
        object instance = null;
        if (!method.IsStatic)
        {
            // As another script reaches it: the active one, else one that hid itself (a popup does).
            Component[] all = Engine.Objects.OrderBy(o => o.activeInHierarchy ? 0 : 1).SelectMany(o => o.GetComponents<Component>()).ToArray();
            instance = all.FirstOrDefault(c => type.IsInstanceOfType(c));
            if (instance == null) throw new FormatException("no " + target[0] + " in the scene");
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
            values[i] = Argument(args[i], parameters[i].ParameterType);
        object result;
        try
        {
            // Exceptions thrown by the invoked method arrive wrapped. The inner exception goes to
            // Engine.Fail, and no result line is printed.
            result = method.Invoke(instance, values);
        }
        catch (TargetInvocationException e)
        {
            Engine.Fail(e.InnerException);
            return;
        }
        // Prints, for example, "GameLoop.pauseBtnPress done" for a void method, or "returned"
        // followed by Describe of the value.
        Engine.Print(target[0] + "." + target[1] + (method.ReturnType == typeof(void) ? " done" : " returned " + Describe(result)));
    }

    /// <summary>A typed argument: a number, a word, true or false, or a Vector2 written x,y.</summary>
    static object Argument(string text, Type type)
    {
        try
        {
            if (type == typeof(Vector2))
            {
                string[] xy = text.Split(',');
                // "1.5,-2" gives (1.5, -2). A value with no comma makes xy[1] throw
                // IndexOutOfRangeException, which is reported as "not a Vector2".
                return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            }
            // Other types go through Convert.ChangeType, so "true" becomes a bool and "3" becomes
            // an int.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is InvalidCastException || e is FormatException || e is IndexOutOfRangeException)
        {
            throw new FormatException("'" + text + "' is not a " + type.Name);
        }
    }

    static string Describe(object value)
    {
        // Arrays print as "[a, b]", using each element's ToString.
        if (value is Array a) return "[" + string.Join(", ", a.Cast<object>()) + "]";
        if (value is GameObject go) return go.name;
        return value == null ? "null" : value.ToString();
    }

    static string At(GameObject go)
    {
        Vector3 p = go.transform.position;
        // Rounds to whole units: (12.6, -3.4) gives "at (13, -3)".
        return "at (" + p.x.ToString("0") + ", " + p.y.ToString("0") + ")";
    }

    /// <summary>What the player would see: the game's state, the screens and popups inside the
    /// screen with their texts and buttons, and what is in flight.</summary>
    public static string Look()
    {
        StringBuilder sb = new StringBuilder();
        GameState state = UnityEngine.Object.FindObjectOfType<GameState>();
        Menu menu = UnityEngine.Object.FindObjectOfType<Menu>();
        // The time scale drops trailing zeros: 0.5 prints "0.5" and 1 prints "1".
        sb.Append("time ").Append(Time.time.ToString("0.00")).Append(" s, time scale ").Append(Time.timeScale.ToString("0.##"));
        if (state != null) sb.Append(", game state ").Append(state.state);
        if (menu != null) sb.Append(", menu state '").Append(menu.state).Append("'");
        Advertis ads = UnityEngine.Object.FindObjectOfType<Advertis>();
        if (ads != null) sb.Append(ads.bannerShown ? ", banner ad shown" : ", no banner ad");
        sb.AppendLine();
        BowController bow = UnityEngine.Object.FindObjectOfType<BowController>();
        // The score line appears only when a GameState exists.
        if (state != null)
        {
            sb.Append("score ").Append(PlayerData._currentSessionScore).Append(", best ").Append(PlayerData._bestscore)
              .Append(", coins ").Append(PlayerData._coins).Append(", sound ").Append(PlayerData.Sounds_isOn ? "on" : "off");
            if (bow != null) sb.Append(", arrows left ").Append(bow.getArrowCount());
            sb.AppendLine();
        }
        if (bow != null && OnScreen(bow.gameObject))
        {
            Transform holder = GameObject.FindGameObjectWithTag("ArrowHolder")?.transform;
            float angle = bow.pivot.eulerAngles.z;
            // Folds the angle into -180 to 180, so 350 degrees prints as -10.0.
            if (angle > 180) angle -= 360;
            sb.Append("bow ").Append(At(bow.gameObject)).Append(", aimed ").Append(angle.ToString("0.0")).Append(" degrees");
            // An arrow is on the bow when an active ArrowController has canFly false. The pull is
            // the negated local x of ArrowHolder, floored at 0, so -37 prints 37.
            bool onBow = Engine.Objects.Any(o => o.activeInHierarchy && o.GetComponent<ArrowController>() != null && !o.GetComponent<ArrowController>().canFly);
            if (!onBow) sb.Append(", no arrow on the bow");
            else if (holder != null) sb.Append(", arrow on the bow pulled back ").Append(Math.Max(0f, -holder.localPosition.x).ToString("0"));
            sb.AppendLine();
        }
        sb.AppendLine("on screen:");
        // Starts from root objects with no hide flags. The list is copied before walking it.
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null && o.hideFlags == HideFlags.None).ToArray())
            Describe(root, sb, 1);
        StringBuilder flight = new StringBuilder();
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy).ToArray())
        {
            Fruit fruit = go.GetComponent<Fruit>();
            ArrowController arrow = go.GetComponent<ArrowController>();
            // The checks run in order and each object gets at most one line. The name is cut after
            // its last '/'. With no '/', LastIndexOf gives -1, so the whole name is kept. "grown"
            // appears only above a local x scale of 1.01.
            if (fruit != null && fruit.setActive)
            {
                float scale = go.transform.localScale.x;
                flight.Append("  fruit ").Append(go.name.Substring(go.name.LastIndexOf('/') + 1)).Append(' ').Append(At(go))
                      .Append(scale > 1.01f ? ", grown x" + scale.ToString("0.0") : "").AppendLine();
            }
            else if (arrow != null && arrow.canFly) flight.Append("  arrow ").Append(At(go)).AppendLine();
            else if (go.GetComponent<ParticleSystem>() == null && go.HasPlayingParticles())
                flight.Append("  effect ").Append(go.name).Append(' ').Append(At(go)).AppendLine();
            else if (go.GetComponent<MultipleHitClip>() != null)
                flight.Append("  hit number ").Append(go.transform.FindChild("Text").GetComponent<Text>().text).Append(' ').Append(At(go)).AppendLine();
        }
        // The in-flight heading is written only when something was listed.
        if (flight.Length > 0) sb.AppendLine("in flight:").Append(flight);
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// Checks direct children only, not grandchildren.
    /// </summary>
    static bool HasPlayingParticles(this GameObject go)
    {
        foreach (Transform child in go.transform)
        {
            ParticleSystem ps = child.gameObject.GetComponent<ParticleSystem>();
            if (ps != null && ps.isPlaying && child.gameObject.activeInHierarchy) return true;
        }
        return false;
    }

    /// <summary>
    /// An inactive or zero-scale object is skipped together with its whole subtree, and so are
    /// in-flight objects. Depth-1 UI roots print as "Name:" headings.
    /// </summary>
    static void Describe(GameObject go, StringBuilder sb, int depth)
    {
        if (!go.activeInHierarchy) return;
        Vector3 scale = go.transform.lossyScale;
        if (scale.x == 0 || scale.y == 0) return;
        // What is in flight is listed on its own.
        if (go.GetComponent<Fruit>() != null || go.GetComponent<ParticleSystem>() != null || go.GetComponent<ArrowController>() != null
            || go.GetComponent<MultipleHitClip>() != null) return;
        string line = depth == 1 && go.transform is RectTransform ? go.name + ":" : Item(go);
        // Depth grows only when a line is printed, so the children of an unlisted or off-screen
        // object keep the parent's indentation, and they are still visited.
        if (line != null && OnScreen(go))
        {
            sb.Append(new string(' ', depth * 2)).Append(line).AppendLine();
            depth++;
        }
        foreach (Transform child in go.transform)
            Describe(child.gameObject, sb, depth);
    }

    /// <summary>
    /// Returns one description line or null. Buttons are checked first, then texts, images, lines,
    /// then objects with a Renderer and a Rigidbody, such as the event demo's cubes. Scale is shown
    /// only when x differs from 1 by more than 0.01.
    /// </summary>
    static string Item(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        LineRenderer line = go.GetComponent<LineRenderer>();
        Vector3 s = go.transform.lossyScale;
        string scale = Math.Abs(s.x - 1) > 0.01f ? ", scale " + s.x.ToString("0.00") : "";
        if (button != null)
        {
            Text label = go.transform.FindChild("Text")?.GetComponent<Text>();
            string state = !button.enabled || !button.interactable ? ", not responding" : "";
            string sprite = button.image != null && button.image.overrideSprite != null ? ", " + button.image.overrideSprite.name : "";
            // Shows the child "Text" label only while it is active. The sprite comes from
            // overrideSprite.
            return "[" + go.name + "]" + (label != null && label.gameObject.activeInHierarchy ? " \"" + label.text + "\"" : "") + sprite + state + scale;
        }
        if (text != null)
        {
            // Skips empty or nearly transparent texts, and a button's own "Text" label, which the
            // button's line already shows.
            if (text.text.Length == 0 || text.color.a < 0.01f || go.name == "Text" && go.transform.parent.GetComponent<Button>() != null) return null;
            return go.name + " \"" + text.text.Replace("\n", " ") + "\"" + scale;
        }
        if (image != null)
        {
            if (image.color.a < 0.01f) return null;
            string sprite = image.overrideSprite != null ? ", " + image.overrideSprite.name : "";
            // The alpha is shown only when it is below 0.99.
            string alpha = image.color.a < 0.99f ? ", alpha " + image.color.a.ToString("0.00") : "";
            return go.name + " (image" + sprite + alpha + scale + ")";
        }
        if (line != null)
        {
            // Reports only the line's first two positions.
            Vector3 a = line.GetPosition(0), b = line.GetPosition(1);
            return go.name + " (line from (" + a.x.ToString("0") + ", " + a.y.ToString("0") + ") to (" + b.x.ToString("0") + ", " + b.y.ToString("0") + "))";
        }
        if (go.GetComponent<Renderer>() != null && go.GetComponent<Rigidbody>() != null)
            return go.name + " " + At(go) + ", colour " + go.GetComponent<Renderer>().material.color;
        return null;
    }
}
