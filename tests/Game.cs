using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a fresh level 0 built as the example builds it.</summary>
public abstract class Game
{
    protected Game() { Host.Reset(); }

    /// <summary>Level 0 from a save whose tutorial is done, run until the player's ship is spawned.</summary>
    protected static ShipControl Start()
    {
        PlayerPrefs.SetString("Quest0", "Comp");
        Host.SetLevel(0, World.Build);
        World.Build();
        Host.Frames(2);
        return Player;
    }

    protected static ShipControl Player { get { return GameObject.FindWithTag("Player").GetComponent<ShipControl>(); } }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>Every live object of that name, read from the stand-in's scene.</summary>
    protected static List<GameObject> All(string name)
    {
        var objects = (List<GameObject>)typeof(Host).Assembly.GetType("UnityEngine.Scene").GetField("objects", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        return objects.Where(o => o.name == name).ToList();
    }

    /// <summary>A touch that begins on the element's rect, then lifts.</summary>
    protected static void Tap(GUITexture element, TouchPhase phase = TouchPhase.Began)
    {
        Rect r = element.pixelInset;
        Host.SetTouches(Host.Touch(r.x + r.width / 2, r.y + r.height / 2, phase));
        Host.Frame();
        Host.SetTouches();
    }

    /// <summary>Puts a finger down at (x, y) and drags it to (toX, toY), where it stays.</summary>
    protected static void Drag(float x, float y, float toX, float toY)
    {
        Host.SetTouches(Host.Touch(x, y, TouchPhase.Began));
        Host.Frame();
        Host.SetTouches(Host.Touch(toX, toY, TouchPhase.Moved, toX - x, toY - y));
    }

    protected static GameObject Box(string name, Vector3 at, float radius, bool trigger)
    {
        GameObject o = World.Make(name, at);
        World.Sphere(o, radius, trigger);
        return o;
    }
}
