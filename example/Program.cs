using System;
using UnityEngine;

/// <summary>
/// The game's start: builds the scene the engine would load (or, with the argument "events", the
/// tween library's event demo), then takes a player's commands from standard input, one a line,
/// until the input ends, quit is typed or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        bool events = args.Length > 0 && args[0] == "events";
        if (events) EventsScene.Load();
        else GameScene.Load();
        // The engine's first frame runs before a player can do anything: every Start has run.
        Engine.Step(Player.FrameTime);
        Engine.Print(events ? "event demo: tap a Cube to recolour them all; hold J while tapping to make them jump. Type help." : "archery game: type help for the commands.");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Engine.Print("> " + line);
            if (!Player.Run(line)) break;
        }
        return 0;
    }
}
