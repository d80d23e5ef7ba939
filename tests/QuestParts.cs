/*
 * Builds the parts that quest tests put together: dialogs, triggers, speech bubbles, gates, the
 * Ramirez ship, the world map with its quest icons and the treasure scenery, plus a frame-stepping
 * wait. Each part is a plain object made through World, with components added and fields set
 * either directly or by reflection on a field named by a string. Dialogs share a static counter so
 * that their Okay buttons spread along one row. Until is the common wait: tests step frames with
 * it until a condition holds and assert on its result.
 */
using UnityEngine;

/// <summary>The pieces quests are made of, built as a quest prefab holds them.</summary>
public static class QuestParts
{
    /// <summary>
    /// Counts the dialogs built so far and picks each new Okay button's slot; it is static and
    /// nothing here resets it, so the count carries on across tests.
    /// </summary>
    static int buttons;

    /// <summary>A dialog whose Okay button is its own GUI texture somewhere along the top of the screen.</summary>
    public static T Dialog<T>(string name, Transform parent) where T : MonoBehaviour, new()
    {
        GameObject o = World.Make(name, Vector3.zero, parent);
        World.Clips(o, 0.5f, "MessageOpen", "MessageClose", "QuestMessageOpen", "QuestMessageClose");
        T dialog = o.AddComponent<T>();
        // Slot buttons % 15 puts the button at x = 20 + 60 * slot, so the 15 slots run from 20 to
        // 860 with 10 pixels between the 50-wide buttons, and the 16th dialog reuses slot 0; T
        // must have a public field named Button.
        typeof(T).GetField("Button").SetValue(dialog, World.Texture(name + "Okay", 20 + 60 * (buttons++ % 15), 700, 50, 50, o.transform));
        return dialog;
    }

    public static QuestTrigger Trigger(string name, Vector3 at, Transform parent)
    {
        GameObject o = World.Make(name, at, parent);
        World.Clips(o, 0.5f, "QuestTriggerOpen", "QuestTrigger", "QuestTriggerClose");
        // The trigger starts with both its sphere and its component disabled; tests wait for
        // collider.enabled to see a quest open it.
        World.Sphere(o, 5, true).enabled = false;
        QuestTrigger trigger = o.AddComponent<QuestTrigger>();
        trigger.enabled = false;
        return trigger;
    }

    public static T Area<T>(string name, Vector3 at, Transform parent) where T : MonoBehaviour, new()
    {
        GameObject o = World.Make(name, at, parent);
        World.Sphere(o, 5, true);
        return o.AddComponent<T>();
    }

    public static Animation Speech(string name, Transform parent)
    {
        return World.Clips(World.Make(name, Vector3.zero, parent), 1, "SpeechBubble");
    }

    public static Gate Gate(string name)
    {
        Gate gate = World.Make(name, Vector3.zero).AddComponent<Gate>();
        gate.Gate1 = World.Make("Gate1", Vector3.zero, gate.transform).transform;
        gate.Gate2 = World.Make("Gate2", Vector3.zero, gate.transform).transform;
        gate.Gate1.localEulerAngles = new Vector3(0, 270, 0);
        gate.Gate2.localEulerAngles = new Vector3(0, 90, 0);
        return gate;
    }

    /// <summary>Ramirez's destroyer, far from the player, with four waypoints to escape along.</summary>
    public static RamirezDestroyer Ramirez(Vector3 at, Transform parent)
    {
        GameObject o = World.Make("EnemyShip", at, parent);
        RamirezDestroyer ramirez = o.AddComponent<RamirezDestroyer>();
        ramirez.Health = 30;
        ramirez.Ship = o;
        // Waypoints count from 1, matching Waypoint1 to Waypoint4, which are placed 10, 20, 30 and
        // 40 units along x from the ship.
        ramirez.currentWaypoint = 1;
        for (int i = 1; i <= 4; i++)
            typeof(RamirezDestroyer).GetField("Waypoint" + i).SetValue(ramirez, World.Make("Waypoint" + i, at + new Vector3(10 * i, 0, 0), parent).transform);
        o.AddComponent<AudioSource>();
        World.Body(o, false, 1);
        World.Sphere(o, 2, false);
        return ramirez;
    }

    /// <summary>The world map with its button, and the map icons' names that the quests look up.</summary>
    public static WorldMap Map()
    {
        WorldMap map = World.Make("WorldMap", Vector3.zero).AddComponent<WorldMap>();
        // Looks up level 0's CameraPivot and GUI objects, so Map only works after Game.Start has
        // built the level.
        map.Cam = GameObject.Find("CameraPivot").GetComponent<ShipCamera>();
        map.CamTarget = World.Make("MapTarget", new Vector3(0, 300, 0)).transform;
        map.MapButton = World.Texture("MapButton", 20, 20, 80, 80).gameObject.AddComponent<Button>();
        map.Gui = World.Clips(GameObject.Find("GUI"), 1, "GuiFadeIn");
        return map;
    }

    public static QuestIcon Icon(string name, string quest, WorldMap map)
    {
        // Every icon gets the same rect, 40 pixels square at (500, 400).
        QuestIcon icon = World.Texture(name, 500, 400, 40, 40).gameObject.AddComponent<QuestIcon>();
        icon.Quest = quest;
        icon.Map = map;
        icon.Bstar = World.Make("Bstar", Vector3.zero, icon.transform).transform;
        icon.Sstar = World.Make("Sstar", Vector3.zero, icon.transform).transform;
        icon.Gstar = World.Make("Gstar", Vector3.zero, icon.transform).transform;
        icon.Dialog = World.Clips(World.Make("Dialog", Vector3.zero, icon.transform), 0.5f, "DialogOpen", "DialogClose");
        icon.Okay = World.Texture("DialogOkay", 400, 300, 80, 40, icon.transform);
        icon.Cancel = World.Texture("DialogCancel", 520, 300, 80, 40, icon.transform);
        return icon;
    }

    /// <summary>Treasures and the gates and icons the story quests find by name.</summary>
    public static WorldMap Scenery()
    {
        TreasureSpawner treasures = World.Make("Treasures", Vector3.zero).AddComponent<TreasureSpawner>();
        treasures.Chest = World.Prefab("Chest");
        treasures.Chest.AddComponent<Treasure>();
        for (int i = 1; i <= 10; i++)
            typeof(TreasureSpawner).GetField("TreasureLoc" + i).SetValue(treasures, World.Make("TreasureLoc" + i, new Vector3(100 * i, 0, -300)).transform);
        foreach (string gate in new[] { "SanPedroGate", "CatanGate", "TeraGate", "TikenharuGate", "Gate" }) Gate(gate);
        WorldMap map = Map();
        string[] icons = { "QuestIconCatan", "QuestIconTikenharu", "QuestIconKraken", "QuestIconTerasia" };
        // Icons map to quests in order: Catan is Quest3, Tikenharu is Quest4, Kraken is Quest5 and
        // Terasia is Quest6.
        for (int i = 0; i < icons.Length; i++) Icon(icons[i], "Quest" + (i + 3), map);
        return map;
    }

    /// <summary>Runs frames until the condition holds, at most the given number.</summary>
    public static bool Until(System.Func<bool> condition, int frames = 3000)
    {
        // The condition is checked before every frame and once more at the end, so a condition
        // that is already true runs no frames, and a limit of 0 only reports it.
        for (int i = 0; i < frames && !condition(); i++) Host.Frame();
        return condition();
    }
}
