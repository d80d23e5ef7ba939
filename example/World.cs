/*
 * Builds the level 0 scene in code from plain objects and components. Small helpers make a named
 * object under an optional parent, an inactive prefab, a GUI texture placed in pixels, animation
 * clips, a sphere collider or a rigidbody. The larger builders combine these into cannonballs,
 * player ships and an enemy frigate. Build wires the whole level in one pass. Numbered script
 * fields such as Ship1 to Ship4 are filled by reflection from their names, so each name built here
 * must match a public field of that script. Program registers Build for level 0 and also calls it
 * directly; a requested level load clears the scene and runs it again.
 */
using UnityEngine;

/// <summary>
/// The host's part of level 0: the objects the scene would hold, named as the scripts look them
/// up. Prefabs are inactive objects; missing art is a blank texture.
/// </summary>
public static class World
{
    /// <summary>
    /// One shared 1x1 texture: every GUI texture made by Texture and all three minimap textures
    /// point at this same object.
    /// </summary>
    public static readonly Texture2D Blank = new Texture2D(1, 1);

    public static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        // The position is set after the parent, so it is a world position; a child given its
        // parent's position sits at the parent's origin. Point sets localPosition when an offset
        // from the parent is wanted.
        o.transform.position = position;
        return o;
    }

    public static GameObject Prefab(string name)
    {
        GameObject o = Make(name, Vector3.zero);
        // While inactive, the frame loop neither starts nor updates the object's scripts, because
        // Scene.Frame skips objects not active in the hierarchy; the object still stays in the
        // scene at the origin.
        o.SetActive(false);
        return o;
    }

    public static T Add<T>(GameObject o) where T : Component, new() { return o.AddComponent<T>(); }

    /// <summary>A GUI texture whose screen rect covers x..x+w, y..y+h in pixels.</summary>
    public static GUITexture Texture(string name, float x, float y, float w, float h, Transform parent = null)
    {
        GUITexture t = Add<GUITexture>(Make(name, Vector3.zero, parent));
        // Zero scale leaves the pixel inset as the whole hit area, because HitTest adds scale and
        // position times the screen size, both zero here. For example, FireForward's inset (880,
        // 40, 100, 100) covers x 880..980 and y 40..140, so a touch at (930, 90) hits it.
        t.transform.localScale = Vector3.zero;
        t.pixelInset = new Rect(x, y, w, h);
        t.texture = Blank;
        return t;
    }

    public static Animation Clips(GameObject o, float length, params string[] names)
    {
        // An existing Animation is reused, so a second call on the same object adds to that
        // component. Host.AddClip keeps the first-added order, so the first name given here is the
        // clip a no-argument Play picks. All clips get the same length.
        Animation a = o.GetComponent<Animation>() ?? Add<Animation>(o);
        foreach (string clip in names) Host.AddClip(a, clip, length);
        return a;
    }

    public static SphereCollider Sphere(GameObject o, float radius, bool trigger)
    {
        SphereCollider c = Add<SphereCollider>(o);
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    public static Rigidbody Body(GameObject o, bool gravity, float drag)
    {
        Rigidbody r = Add<Rigidbody>(o);
        r.useGravity = gravity;
        r.drag = drag;
        return r;
    }

    public static Transform Point(string name, Transform parent, float x, float y, float z)
    {
        Transform t = Make(name, Vector3.zero, parent).transform;
        // The point is created at the parent's world origin and then given a local position, so x,
        // y and z are offsets from the parent: FrontCannonA sits at -0.5, 2, 3 from the ship.
        t.localPosition = new Vector3(x, y, z);
        return t;
    }

    /// <summary>A cannonball prefab: pushed forward at start, splashes on Water, explodes on Terrain or Destroyable.</summary>
    public static Rigidbody Ball(string name)
    {
        GameObject o = Prefab(name);
        CannonBall ball = Add<CannonBall>(o);
        ball.Splash = Prefab("Splash");
        Splash splash = Add<Splash>(ball.Splash);
        splash.fountain = Add<ParticleEmitter>(ball.Splash);
        splash.splash = splash.fountain;
        ball.Explosion = Prefab("Explosion");
        Add<Explosion>(ball.Explosion).myParticles = Add<ParticleEmitter>(ball.Explosion);
        Add<Despawn>(o).Life = 3;
        Sphere(o, 0.3f, true);
        // A 0.3-radius trigger with gravity and no drag. The Rigidbody is returned, and that is
        // what the CannonBall fields of Cannons and EnemyShipFrigate are given.
        return Body(o, true, 0);
    }

    /// <summary>A player ship prefab: tagged Player, with its cannons, hull and physics.</summary>
    public static GameObject PlayerShip(string name, int health, int ammo, int oz, Rigidbody ball)
    {
        GameObject o = Prefab(name);
        o.tag = "Player";
        ShipControl control = Add<ShipControl>(o);
        control.Health = control.MaxHealth = health;
        control.MaxAmmo = ammo;
        Cannons cannons = control.Cannons = Add<Cannons>(o);
        cannons.Ammo = cannons.MaxAmmo = ammo;
        cannons.oz = oz;
        cannons.CannonBall = ball;
        cannons.FrontCannonA = Point("FrontCannonA", o.transform, -0.5f, 2, 3);
        cannons.FrontCannonB = Point("FrontCannonB", o.transform, 0.5f, 2, 3);
        // Six points per side at z = i - 3, from -2 to 3, with the left row at x -1.5 facing -x
        // and the right row at x 1.5 facing +x. They are stored by name, so if Cannons lacks a
        // public field named exactly LeftCannon1..6 or RightCannon1..6, GetField returns null and
        // SetValue throws.
        for (int i = 1; i <= 6; i++)
        {
            Transform left = Point("LeftCannon" + i, o.transform, -1.5f, 2, i - 3);
            left.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
            Transform right = Point("RightCannon" + i, o.transform, 1.5f, 2, i - 3);
            right.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
            typeof(Cannons).GetField("LeftCannon" + i).SetValue(cannons, left);
            typeof(Cannons).GetField("RightCannon" + i).SetValue(cannons, right);
        }
        Add<AudioSource>(o);
        Body(o, false, 1);
        Sphere(o, 2, false);
        GameObject hull = Make("Hull", Vector3.zero, o.transform);
        Add<PlayerHull>(hull).Hull = control;
        Sphere(hull, 1.8f, true);
        return o;
    }

    /// <summary>An enemy frigate with four waypoints around where it starts, a hull and a drop.</summary>
    public static EnemyShipFrigate Frigate(Vector3 position, int health)
    {
        // Make is used here, not Prefab, so the ship is active at once and Program can find it
        // under the name EnemyShip.
        GameObject o = Make("EnemyShip", position);
        EnemyShipFrigate ship = Add<EnemyShipFrigate>(o);
        ship.Health = health;
        ship.Ship = o;
        ship.currentWaypoint = 1;
        ship.CannonBall = Ball("CannonBall1");
        ship.Drop = Prefab("Ammo");
        ship.Wake = Add<ParticleEmitter>(o);
        ship.FrontCannonA = Point("FrontCannonA", o.transform, -0.5f, 2, 3.5f);
        ship.FrontCannonB = Point("FrontCannonB", o.transform, 0.5f, 2, 3.5f);
        for (int i = 1; i <= 6; i++)
        {
            // Cannons 1 to 3 sit at x -3 facing -x, and 4 to 6 at x 3 facing +x. z = i % 3 - 1
            // gives 0, 1, -1 on each side: i = 3 gives -1 and i = 4 gives 0.
            Transform side = Point("SideCannon" + i, o.transform, i <= 3 ? -3 : 3, 2, i % 3 - 1);
            side.rotation = Quaternion.LookRotation(new Vector3(i <= 3 ? -1 : 1, 0, 0));
            typeof(EnemyShipFrigate).GetField("SideCannon" + i).SetValue(ship, side);
        }
        for (int i = 1; i <= 4; i++)
        {
            // The waypoints are the corners of an 80-by-80 square around the start, as x and z
            // offsets: 1 at (-40, 40), 2 at (40, 40), 3 at (-40, -40), 4 at (40, -40). They have
            // no parent, so they do not follow the ship.
            Transform waypoint = Make("Waypoint" + i, position + new Vector3(i % 2 == 0 ? 40 : -40, 0, i <= 2 ? 40 : -40)).transform;
            typeof(EnemyShipFrigate).GetField("Waypoint" + i).SetValue(ship, waypoint);
        }
        Add<AudioSource>(o);
        Body(o, false, 1);
        Sphere(o, 3.2f, false);
        GameObject hull = Make("Hull", position, o.transform);
        Add<FrigateHull>(hull).Frigate = ship;
        Sphere(hull, 3, true);
        return ship;
    }

    /// <summary>Builds level 0: controls, camera, HUD, shop, music, map, save system, checkpoints and one enemy.</summary>
    public static void Build()
    {
        // A solid sphere of radius 10000 centred 10000.5 below the origin, so its top surface lies
        // at y = -0.5.
        GameObject water = Make("Water", new Vector3(0, -10000.5f, 0));
        Sphere(water, 10000, false);

        FloatingJoystick joystick = Add<FloatingJoystick>(Make("Joystick", Vector3.zero));
        joystick.Wheel = Texture("Wheel", 0, 0, 222, 222, joystick.transform);
        joystick.Joy = Texture("Joy", 0, 0, 64, 64, joystick.transform);

        GameObject pivot = Make("CameraPivot", Vector3.zero);
        ShipCamera shipCamera = Add<ShipCamera>(pivot);
        // The pivot is at the origin, so this world position is also 8 up and 14 back from the
        // pivot. The MainCamera tag is what Camera.main looks for.
        GameObject camera = Make("Camera", new Vector3(0, 8, -14), pivot.transform);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Clips(camera, 1, "Shake");
        shipCamera.Cam = camera.transform;

        // Pixel x is 760 for FireLeft, 880 for FireForward and 980 for FireRight; each button is a
        // 100-pixel square starting at y 40.
        foreach (string button in new[] { "FireForward", "FireLeft", "FireRight" })
            Add<Button>(Texture(button, button == "FireForward" ? 880 : button == "FireLeft" ? 760 : 1000 - 20, 40, 100, 100).gameObject);

        GameObject gui = Make("GUI", Vector3.zero);
        Add<Gui>(gui);
        Clips(gui, 1, "GuiFadeIn", "GuiFadeOut", "GuiDisable", "GuiEnable");

        // A GUI element's position is read as a fraction of the screen, so (0.5, 0.8) is the
        // horizontal centre, 80 percent of the way up.
        GUIText tickerText = Add<GUIText>(Make("Ticker", new Vector3(0.5f, 0.8f, 0)));
        Add<Ticker>(tickerText.gameObject);

        MusicMan music = Add<MusicMan>(Make("Music", Vector3.zero));
        music.FadeSpeed = 0.05f;
        foreach (string track in new[] { "Intro", "Background", "Encounter", "Battle", "Drums" })
            typeof(MusicMan).GetField(track).SetValue(music, Add<AudioSource>(Make(track, Vector3.zero, music.transform)));

        Shop shop = Add<Shop>(Make("Shop", Vector3.zero));
        shop.Ships = Make("Ships", new Vector3(0.5f, 0, 0), shop.transform).transform;
        shop.ShopButton = Add<Button>(Texture("ShopClose", 900, 650, 100, 100, shop.transform).gameObject);
        shop.Fader = Texture("Fader", 0, 0, 1024, 768, shop.transform);
        shop.Fader.color = new Color(0, 0, 0, 0);
        shop.Gui = gui.GetComponent<Gui>();
        HealthDialog refill = shop.Refill = Add<HealthDialog>(Texture("Refill", 300, 200, 400, 300, shop.transform).gameObject);
        refill.Shop = shop;
        refill.HealthText = Add<GUIText>(Make("HealthText", Vector3.zero, refill.transform));
        refill.AmmoText = Add<GUIText>(Make("AmmoText", Vector3.zero, refill.transform));
        refill.Okay = Texture("RefillOkay", 350, 220, 100, 50, refill.transform);
        refill.Cancel = Texture("RefillCancel", 550, 220, 100, 50, refill.transform);
        refill.MoneyDialog = Texture("MoneyDialog", 300, 200, 400, 300, refill.transform);
        refill.MoneyOkay = Texture("MoneyOkay", 450, 220, 100, 50, refill.transform);
        foreach (GUITexture closed in new[] { refill.guiTexture, refill.Okay, refill.Cancel, refill.MoneyDialog, refill.MoneyOkay }) closed.color = new Color(1, 1, 1, 0);

        GameObject map = Make("Map", Vector3.zero);
        MiniMap miniMap = Add<MiniMap>(map);
        miniMap.CamPivot = pivot.transform;
        miniMap.MapCam = Make("MapCam", Vector3.zero).transform;
        miniMap.Mat = Add<MeshRenderer>(map).material;
        miniMap.Tex = miniMap.MarkerTex = miniMap.ArrowTex = Blank;
        miniMap.Marker = Make("ObjectiveMarker", Vector3.zero);
        Add<MeshRenderer>(miniMap.Marker);
        miniMap.ChallengeMarker = Make("ChallengeMarker", Vector3.zero);
        Add<MeshRenderer>(miniMap.ChallengeMarker);
        miniMap.MapRadius = 60;
        miniMap.Size = 0.3f;

        GameObject save = Make("PlayerSave", Vector3.zero);
        SaveLoad saveLoad = Add<SaveLoad>(save);
        Add<AudioSource>(save);
        saveLoad.Store = shop;
        saveLoad.Music = music;
        // Index i - 1 picks each ship's values. PlayerShip1 gets health 50, ammo 30, oz 8 and
        // CannonBall2; PlayerShip4 gets 200, 60, 13 and CannonBall5.
        int[] health = { 50, 100, 150, 200 }, ammo = { 30, 40, 50, 60 }, oz = { 8, 9, 11, 13 };
        for (int i = 1; i <= 4; i++)
        {
            GameObject ship = PlayerShip("PlayerShip" + i, health[i - 1], ammo[i - 1], oz[i - 1], Ball("CannonBall" + (i + 1)));
            typeof(SaveLoad).GetField("Ship" + i).SetValue(saveLoad, ship);
        }
        saveLoad.Spawn = saveLoad.Ship1;
        for (int i = 1; i <= 10; i++)
        {
            // Checkpoint 2 is placed at (0, 0, 90). The others lie on a diagonal, 60 units per
            // step on x and z: 1 at the origin, 3 at (120, 0, -120), 10 at (540, 0, -540).
            Vector3 at = i == 2 ? new Vector3(0, 0, 90) : new Vector3(60 * (i - 1), 0, -60 * (i - 1));
            Checkpoint point = Add<Checkpoint>(Make("SavePoint" + i, at));
            point.CheckpointNum = i;
            point.location = at;
            point.MsgTicker = tickerText.GetComponent<Ticker>();
            point.Border = Make("Border", at, point.transform);
            Add<MeshRenderer>(point.Border);
            point.Fire = Make("Fire", at + new Vector3(0, -50, 0)).transform;
            Sphere(point.gameObject, 5, true);
            typeof(SaveLoad).GetField("Savepoint" + i).SetValue(saveLoad, point);
        }
        for (int i = 0; i <= 7; i++)
        {
            GameObject quest = Prefab("Quest" + i);
            // A type named Quest0 to Quest7 is looked up in the game's assembly, and a number with
            // no such type gets QuestTBC. Quest0 always resolves, since it is named directly here.
            System.Type script = typeof(Quest0).Assembly.GetType("Quest" + i) ?? typeof(QuestTBC);
            // The generic AddComponent is invoked through reflection because the script type is
            // only known at run time.
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(quest, null);
            typeof(SaveLoad).GetField("Quest" + i).SetValue(saveLoad, quest);
        }

        Frigate(new Vector3(0, 0, 25), 10);
    }
}
