/*
 * Runs combat scenarios for the player's ship, enemy ships, forts and pickups, and checks health,
 * ammo, cannonball counts and removal. Each test begins with Start, which returns the player's
 * ShipControl. It may build extra enemies with Rig, then advances time with Host.Frame or
 * Host.Frames, where at the stub's default 0.02 s per frame 50 frames make one second. Fired
 * counts only cannonball clones not counted before, so a call is sometimes made first to drain
 * older balls. Hit lands a ball on a target by cloning it there.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static QuestParts;

public class CombatTests : Game
{
    /// <summary>A script's ship or fort: cannons point out from its sides or front, waypoints lie around it.</summary>
    static T Rig<T>(string name, Vector3 at, string ball) where T : MonoBehaviour, new()
    {
        GameObject o = World.Make(name, at);
        T script = o.AddComponent<T>();
        // Each public field of the script is filled by its name and type; a field that matches
        // none of the cases keeps its default.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            string n = field.Name;
            // The trailing digits of a field name give its number, e.g. SideCannon12 gives 12 and
            // Waypoint3 gives 3; a name without them gives 0.
            int digit = n.Length > 0 && char.IsDigit(n[n.Length - 1]) ? int.Parse(new string(n.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray())) : 0;
            if (field.FieldType == typeof(Transform) && n.Contains("Cannon"))
            {
                // Side is 0 for a Front or Forward cannon, -1 (left) for a name with Left or a
                // number up to the threshold, else 1 (right); the threshold is 6 for a Side name
                // when the script has SideCannon12, 4 when it has SideCannon8, otherwise 3, so
                // with twelve side cannons SideCannon6 goes left and SideCannon7 right.
                float side = n.Contains("Front") || n.Contains("Forward") ? 0 : n.Contains("Left") || digit <= (n.Contains("Side") && typeof(T).GetField("SideCannon12") != null ? 6 : n.Contains("Side") && typeof(T).GetField("SideCannon8") != null ? 4 : 3) ? -1 : 1;
                if (typeof(T).Name.StartsWith("Fort")) side = 0;
                // The offsets are x = side * 3.5, y = 2, and z = 4 in front or digit % 4 - 1.5 on
                // a side, e.g. 7 gives 1.5, so side cannons repeat four slots along z.
                Transform cannon = World.Point(n, o.transform, side * 3.5f, 2, side == 0 ? 4 : digit % 4 - 1.5f);
                // A front cannon looks along +z, a side cannon along +x or -x toward its own side.
                cannon.rotation = Quaternion.LookRotation(side == 0 ? Vector3.forward : new Vector3(side, 0, 0));
                field.SetValue(script, cannon);
            }
            else if (field.FieldType == typeof(Transform) && n.StartsWith("Waypoint"))
                field.SetValue(script, World.Make(n, at + new Vector3(digit % 2 == 0 ? 40 : -40, 0, digit <= 2 ? 40 : -40)).transform);
            else if (field.FieldType == typeof(Rigidbody)) field.SetValue(script, World.Ball(ball));
            else if (n == "Ship") field.SetValue(script, o);
            else if (n == "Wake") field.SetValue(script, o.AddComponent<ParticleEmitter>());
            else if (n == "Drop" || n == "Destroyed" || n == "Sinker") field.SetValue(script, World.Prefab(n));
            else if (n == "currentWaypoint") field.SetValue(script, 1);
        }
        o.AddComponent<AudioSource>();
        World.Body(o, false, 1);
        World.Sphere(o, 2, false);
        return script;
    }

    /// <summary>
    /// Shared by all tests in the class; seen.Add is true only for a ball not yet in the set, so
    /// Fired both records and counts just the new ones.
    /// </summary>
    static readonly System.Collections.Generic.HashSet<GameObject> seen = new System.Collections.Generic.HashSet<GameObject>();

    /// <summary>How many balls of that name were made since the last call.</summary>
    static int Fired(string name) { return All(name).Count(b => seen.Add(b)); }

    static void Hit(Component target, string ball)
    {
        Object.Instantiate(World.Ball(ball), target.transform.position, Quaternion.identity);
        // Two frames are run so the clone's overlap with the target is stepped and handled before
        // the caller reads health.
        Host.Frames(2);
    }

    [Fact]
    public void PickupsHealArmAndPayWithATickerLine()
    {
        ShipControl ship = Start();
        // With the enemy ship gone, only the pickups change health and ammo.
        Object.Destroy(GameObject.Find("EnemyShip"));
        GUIText ticker = Find<GUIText>("Ticker");
        ship.Health = 45;
        ship.Cannons.Ammo = 5;
        GameObject container = World.Make("HealthPickup", new Vector3(0, 0, -30));
        GameObject health = Box("Health", new Vector3(0, 0, -30), 1, true);
        health.transform.parent = container.transform;
        Pickup pickup = health.AddComponent<Pickup>();
        pickup.Particle1 = pickup.Particle2 = health.AddComponent<ParticleSystem>();
        pickup.Ring = World.Make("Ring", Vector3.zero, health.transform);
        pickup.Ring.AddComponent<MeshRenderer>();
        // 20 frames are 0.4 s, and the pickup is expected at scale 0.4, growing one unit a second
        // until it is at least 1 by frame 60.
        Host.Frames(20);
        Assert.Equal(0.4f, health.transform.localScale.x, 2);
        Host.Frames(40);
        Assert.True(health.transform.localScale.x >= 1);

        ship.transform.position = health.transform.position;
        Host.Frame();
        // 45 plus 10 would be 55, so expecting 50 means health is capped at 50.
        Assert.Equal(50, ship.Health);
        Assert.Equal("+ 10 Health", ticker.text);
        Assert.Equal("end", pickup.phase);
        // After 150 frames (3 s) the pickup has shrunk to nothing while its container remains; 60
        // frames later the container is gone.
        Host.Frames(150);
        Assert.True(container);
        Assert.True(health.transform.localScale.x <= 0);
        Host.Frames(60);
        Assert.False(container);

        Box("Ammo", new Vector3(0, 0, -60), 1, true);
        ship.transform.position = new Vector3(0, 0, -60);
        Host.Frame();
        Assert.Equal(15, ship.Cannons.Ammo);
        Assert.Equal("+ 10 Cannon Balls", ticker.text);
        // From 25 ammo the box gives 30, not 35, so ammo is capped at 30; the ship first leaves
        // and comes back so the same box is entered again.
        ship.Cannons.Ammo = 25;
        ship.transform.position = new Vector3(0, 0, -200);
        Host.Frame();
        ship.transform.position = new Vector3(0, 0, -60);
        Host.Frame();
        Assert.Equal(30, ship.Cannons.Ammo);
    }

    [Fact]
    public void TreasureSpawnsOnlyForActiveKeysAndChestsPayAndMarkFound()
    {
        // Treasure2 is Active and Treasure3 Found, so only location 2 should get a chest.
        PlayerPrefs.SetString("Treasure2", "Active");
        PlayerPrefs.SetString("Treasure3", "Found");
        ShipControl ship = Start();
        QuestParts.Scenery();
        Host.Frame();
        GameObject chest = GameObject.Find("Chest(Clone)");
        Assert.Single(All("Chest(Clone)"));
        Assert.Equal(GameObject.Find("TreasureLoc2").transform.position, chest.transform.position);
        // The clone is renamed and given a sphere collider before the ship is moved onto it.
        chest.name = "Chest";
        World.Sphere(chest, 1, true);
        ship.transform.position = chest.transform.position;
        Host.Frame();
        Assert.Equal("Found", PlayerPrefs.GetString("Treasure2"));
        Assert.Equal(100, Find<Shop>("Shop").Coins);
        Assert.Equal("+ 100 Gold", Find<GUIText>("Ticker").text);
    }

    [Fact]
    public void FrigatePatrolsThenFiresABroadsideAndSinksWhenShot()
    {
        ShipControl ship = Start();
        EnemyShipFrigate frigate = Find<EnemyShipFrigate>("EnemyShip");
        // With the player 1000 units away, the frigate is expected to patrol rather than attack.
        ship.transform.position = new Vector3(1000, 0, 0);
        Host.Frames(100);
        Vector3 toWaypoint = (frigate.Waypoint1.position - frigate.transform.position).normalized;
        // Unit vectors less than 0.5 apart differ by under about 29 degrees, since 2 sin(θ/2) <
        // 0.5.
        Assert.True(Vector3.Distance(frigate.transform.forward, toWaypoint) < 0.5f);
        frigate.transform.position = frigate.Waypoint1.position;
        Host.Frame();
        Assert.Equal(2, frigate.currentWaypoint);

        // Facing +z with the player 8 units along +x puts the player on the frigate's right, where
        // cannons sit at x + 3.5, so every new ball starts beyond x + 2.
        frigate.transform.rotation = Quaternion.identity;
        frigate.rigidbody.velocity = Vector3.zero;
        ship.transform.position = frigate.transform.position + new Vector3(8, 0, 0);
        // Drains older balls so the next count holds only this broadside.
        Fired("CannonBall1(Clone)");
        Host.Frame();
        Assert.True(All("CannonBall1(Clone)").All(b => b.transform.position.x > frigate.transform.position.x + 2));
        Assert.Equal(3, Fired("CannonBall1(Clone)"));
        // No ball follows for 20 frames, and by 50 frames (one second) the reload is over.
        Host.Frames(20);
        Assert.Equal(0, Fired("CannonBall1(Clone)"));
        Assert.True(frigate.reloading);
        Host.Frames(30);
        Assert.False(frigate.reloading);

        Hit(frigate, "CannonBall2");
        Assert.Equal(8, frigate.Health);
        frigate.Health = 0;
        ship.transform.position = new Vector3(1000, 0, 0);
        // At 0 health with the player gone, the frigate sinks below y 0, is removed within 200
        // more frames and leaves one Ammo clone.
        Host.Frames(100);
        Assert.True(frigate.transform.position.y < 0);
        Assert.True(Until(() => !frigate, 200));
        Assert.Single(All("Ammo(Clone)"));
    }

    [Fact]
    public void RamirezEscapesAlongHisWaypointsAndIsRemovedAtTheLast()
    {
        Start();
        RamirezDestroyer ramirez = QuestParts.Ramirez(new Vector3(0, 0, 100), null);
        ramirez.escape = true;
        Host.Frame();
        Assert.Equal(1, ramirez.currentWaypoint);
        ramirez.transform.position = ramirez.Waypoint1.position;
        Host.Frame();
        Assert.Equal(2, ramirez.currentWaypoint);
        // Being 3 units off the second waypoint does not count as reaching it, so the reach is
        // under 3.
        ramirez.transform.position = ramirez.Waypoint2.position + new Vector3(3, 0, 0);
        Host.Frame();
        Assert.Equal(2, ramirez.currentWaypoint);
        ramirez.transform.position = ramirez.Waypoint2.position;
        Host.Frame();
        Assert.Equal(3, ramirez.currentWaypoint);
        ramirez.transform.position = ramirez.Waypoint3.position;
        Host.Frame();
        Assert.Equal(4, ramirez.currentWaypoint);
        Assert.True(ramirez);
        // Reaching the fourth and last waypoint removes Ramirez, and no Drop clone appears.
        ramirez.transform.position = ramirez.Waypoint4.position;
        Host.Frame();
        Assert.False(ramirez);
        Assert.Empty(All("Drop(Clone)"));

        // Facing -z, the frigate's right is -x, so the player at +8 x is on its left; after 20
        // frames its bow is expected to have turned toward -x.
        RamirezFrigate frigate = Rig<RamirezFrigate>("RamirezFrigate", new Vector3(500, 0, 500), "CannonBall1");
        frigate.transform.rotation = Quaternion.LookRotation(-Vector3.forward);
        Player.transform.position = frigate.transform.position + new Vector3(8, 0, 0);
        Host.Frames(20);
        Assert.True(frigate.transform.forward.x < -0.005f);
    }

    [Fact]
    public void VayneAttacksOnlyAtOrUnder45HealthAndHullCollision2HitsEveryNamedEnemy()
    {
        ShipControl ship = Start();
        VayneManOfWar vayne = Rig<VayneManOfWar>("Vayne", new Vector3(200, 0, 0), "CannonBall4");
        // At 50 health with the player 10 units away Vayne holds fire; at 40 it fires.
        vayne.Health = 50;
        ship.transform.position = new Vector3(210, 0, 0);
        Host.Frames(3);
        Assert.Empty(All("CannonBall4(Clone)"));
        vayne.Health = 40;
        vayne.transform.rotation = Quaternion.identity;
        Host.Frame();
        Assert.NotEmpty(All("CannonBall4(Clone)"));

        // A plain CannonBall on the hull costs each named enemy health (the scout goes from 5 to
        // 4), while a CannonBall2 leaves the frigate unchanged.
        HullCollision2 hull = World.Make("Hull", new Vector3(300, 0, 300)).AddComponent<HullCollision2>();
        World.Sphere(hull.gameObject, 2, true);
        hull.Frigate = Find<EnemyShipFrigate>("EnemyShip");
        hull.AzScout = Rig<AztecScout>("AztecScout", new Vector3(-300, 0, 0), "CannonBall1");
        hull.AzScout.Health = 5;
        Hit(hull, "CannonBall");
        Assert.Equal(9, hull.Frigate.Health);
        Assert.Equal(4, hull.AzScout.Health);
        Hit(hull, "CannonBall2");
        Assert.Equal(9, hull.Frigate.Health);
    }

    [Fact]
    public void FortFiresTwoVolleysWithoutOverlapAndFallsToCannonballs()
    {
        ShipControl ship = Start();
        FortAlt fort = Rig<FortAlt>("Fort", new Vector3(0, 0, -20), "CannonBall3");
        fort.Health = 5;
        // Volleys of four come on the first frame and then every 100 frames (2 s): 99 quiet
        // frames, then the 100th fires.
        Host.Frame();
        Assert.Equal(4, Fired("CannonBall3(Clone)"));
        Host.Frames(99);
        Assert.Equal(0, Fired("CannonBall3(Clone)"));
        Host.Frame();
        Assert.Equal(4, Fired("CannonBall3(Clone)"));
        Host.Frames(100);
        Assert.Equal(0, Fired("CannonBall3(Clone)"));
        Host.Frame();
        Assert.Equal(4, Fired("CannonBall3(Clone)"));

        // A CannonBall2 takes 2 health (5 to 3), and a CannonBall4 destroys the fort, leaving one
        // Destroyed clone.
        Hit(fort, "CannonBall2");
        Assert.Equal(3, fort.Health);
        Hit(fort, "CannonBall4");
        Assert.False(fort);
        Assert.Single(All("Destroyed(Clone)"));
    }

    [Fact]
    public void WaveFortSweepsOneShotEveryHalfSecond()
    {
        Start();
        FortWave fort = Rig<FortWave>("Fort", new Vector3(0, 0, -20), "CannonBall3");
        // One ball on the first frame, then one every 25 frames (0.5 s), eight in all, with the
        // fort reloading after each.
        for (int shot = 0; shot < 8; shot++)
        {
            Host.Frames(shot == 0 ? 1 : 25);
            Assert.Equal(1, Fired("CannonBall3(Clone)"));
            Assert.True(fort.Reloading);
        }
    }

    [Fact]
    public void OlderControllersFireByAmmoRulesTakeHullHitsAndSinkIntoAReload()
    {
        // Each older controller type runs through the same script after Host.Reset.
        foreach (System.Type type in new[] { typeof(gi), typeof(PlayerCruiser), typeof(PlayerDestroyer), typeof(PlayerManOfWar), typeof(ShipControlOld) })
        {
            Host.Reset();
            Start();
            Object.Destroy(GameObject.Find("EnemyShip"));
            // Rig is generic, so it is called by reflection with the loop's runtime type.
            MonoBehaviour old = (MonoBehaviour)typeof(CombatTests).GetMethod("Rig", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(type).Invoke(null, new object[] { "Old", new Vector3(0, 0, -100), "OldBall" });
            // The hull is a child of the ship so it moves with it, and is handed to the controller
            // through its HullCollision field.
            HullCollision hull = World.Make("Hull", new Vector3(0, 0, -100), old.transform).AddComponent<HullCollision>();
            World.Sphere(hull.gameObject, 1.8f, true);
            FieldInfo ammo = type.GetField("Ammo"), health = type.GetField("Health");
            type.GetField("HullCollision").SetValue(old, hull);
            GameObject sinker = (GameObject)type.GetField("Sinker").GetValue(old);
            Sinking sinking = sinker.AddComponent<Sinking>();
            sinking.Ship = sinker;
            sinking.Watersplash = sinker.AddComponent<ParticleEmitter>();
            ammo.SetValue(old, 5);
            health.SetValue(old, 3);
            Host.Frame();

            // With 5 ammo a side volley does not fire and ammo stays 5, while a forward shot fires
            // two balls for 2 ammo.
            Tap(Find<GUITexture>("FireLeft"));
            Assert.Equal(5, ammo.GetValue(old));
            Tap(Find<GUITexture>("FireForward"));
            Assert.Equal(3, ammo.GetValue(old));
            Assert.Equal(2, Fired("OldBall(Clone)"));
            // After 60 frames (1.2 s) and with ammo set to 6, a right volley fires three balls for
            // 3 ammo.
            Host.Frames(60);
            ammo.SetValue(old, 6);
            Tap(Find<GUITexture>("FireRight"));
            Host.Frames(3);
            Assert.Equal(3, ammo.GetValue(old));
            Assert.Equal(3, Fired("OldBall(Clone)"));

            // A Health(Clone) box at the ship raises health by 5, from 3 to 8; a set hit flag then
            // costs 1 and is cleared.
            Box("Health(Clone)", old.transform.position, 1, true);
            Host.Frame();
            Assert.Equal(8, health.GetValue(old));
            hull.hit = true;
            Host.Frame();
            Assert.Equal(7, health.GetValue(old));
            Assert.False(hull.hit);

            // At 0 health the controller is destroyed, one Sinker clone and two PlayerShip1 clones
            // exist, and the sinker drops below -0.1 within 10 frames and is gone 250 frames
            // later.
            health.SetValue(old, 0);
            Host.Frame();
            Assert.False(old);
            Assert.Single(All("Sinker(Clone)"));
            Assert.Equal(2, All("PlayerShip1(Clone)").Count);
            Host.Frames(10);
            Assert.True(All("Sinker(Clone)")[0].transform.position.y < -0.1f);
            Host.Frames(250);
            Assert.Empty(All("Sinker(Clone)"));
        }
    }
}
