/*
 * Builds a kraken boss fight out of plain objects and drives it frame by frame to check the whole
 * sequence. BuildKraken wires a KrakenBoss to a Kraken body, four Tenticle arms, a collision
 * sphere, two camera marks and a quest dialog, and ReplayTests reuses it for the fifth quest's
 * replay. The test starts the fight coroutine by hand and dismisses the dialog. It then fires a
 * cannon ball into the collision sphere once in each of three windows, checking the phases and the
 * music the fight moves through.
 */
using UnityEngine;
using Xunit;
using static QuestParts;

public class KrakenTests : Game
{
    internal static KrakenBoss BuildKraken(Vector3 at)
    {
        GameObject o = World.Make("KrakenBoss", at);
        KrakenBoss boss = o.AddComponent<KrakenBoss>();
        o.AddComponent<AudioSource>();
        GameObject body = World.Make("Kraken", at);
        World.Clips(body, 1, "Surface", "Roar", "Dive", "Die");
        Kraken kraken = boss.Kraken = body.AddComponent<Kraken>();
        // One emitter fills all three splash fields, so every surface splash the kraken plays
        // lands on the same component.
        kraken.SurfaceSplash1 = kraken.SurfaceSplash2 = kraken.SurfaceSplash3 = body.AddComponent<ParticleEmitter>();
        kraken.KrakenCam = World.Clips(World.Make("KrakenCam", at), 1, "Pan");
        // The collision object is parented to the body so it follows it, and the test's cannon
        // balls are spawned at its position inside the radius-4 trigger sphere.
        boss.KrakenCol = World.Make("KrakenCollision", at, body.transform).AddComponent<KrakenCollision>();
        kraken.Col = World.Sphere(boss.KrakenCol.gameObject, 4, true);
        for (int i = 1; i <= 4; i++)
        {
            GameObject arm = World.Make("Tenticle" + i, at);
            World.Clips(arm, 1, "Strike");
            Tenticle tenticle = arm.AddComponent<Tenticle>();
            tenticle.SurfaceSplash = tenticle.WaterSplash = arm.AddComponent<ParticleEmitter>();
            tenticle.PaticalPos = World.Make("Particles", at, arm.transform).transform;
            tenticle.Explosion = World.Prefab("Explosion");
            // Fields are looked up by name, so Tenticle1 to Tenticle4 must match KrakenBoss's
            // public fields; for any other name GetField returns null and SetValue throws.
            typeof(KrakenBoss).GetField("Tenticle" + i).SetValue(boss, tenticle);
        }
        boss.KrakenPos = World.Make("KrakenPos", at + new Vector3(0, 10, -20)).transform;
        boss.CamAnim = World.Make("CameraAnim", at + new Vector3(0, 20, -30)).transform;
        boss.QuestMsg = Dialog<QuestMessage>("KrakenMsg", o.transform);
        return boss;
    }

    [Fact]
    public void ThreeHitsInTheWindowsKillTheKrakenWhileTentaclesStrikeNearby()
    {
        ShipControl ship = Start();
        // Health is raised so the tentacle strikes cannot end the run; the first strike must take
        // exactly 30, leaving 970.
        ship.Health = 1000;
        Object.Destroy(Find<EnemyShipFrigate>("EnemyShip").gameObject);
        KrakenBoss boss = BuildKraken(new Vector3(0, 0, 60));
        MusicMan music = Find<MusicMan>("Music");
        ShipCamera cam = Find<ShipCamera>("CameraPivot");
        // One frame lets the new objects start up before the fight coroutine is started directly.
        Host.Frame();
        boss.StartCoroutine(boss.Fight());
        // These checks run with no frame in between, so the camera switch and the disabled
        // joystick must happen before the coroutine's first yield.
        Assert.Same(boss.CamAnim, cam.target);
        Assert.False(Find<FloatingJoystick>("Joystick").enabled);
        Host.Frames(25);
        Assert.Equal("Encounter", music.CurrentMusic);
        Assert.True(Until(() => boss.QuestMsg.animation.IsPlaying("QuestMessageOpen"), 500));
        Tap(boss.QuestMsg.Button);
        Assert.True(Until(() => boss.Phase == "Attack1", 100));
        Assert.True(Until(() => ship.Health < 1000, 200));
        Assert.Equal(970, ship.Health);

        foreach (string next in new[] { "Attack2", "Attack3", "Die" })
        {
            // A hit window opens when the camera reaches KrakenPos and ends with it back on the
            // ship; the ball is fired five frames after that, and the phase must advance within
            // ten frames.
            Assert.True(Until(() => cam.target == boss.KrakenPos, 1500));
            Assert.True(Until(() => cam.target == ship.transform, 300));
            Host.Frames(5);
            Object.Instantiate(World.Ball("CannonBall2"), boss.KrakenCol.transform.position, Quaternion.identity);
            Assert.True(Until(() => boss.Phase == next, 10));
        }
        // After the third hit the kraken is dead and playing Die at once, but Defeat only turns
        // true later, within 250 frames.
        Assert.False(boss.Kraken.Alive);
        Assert.True(boss.Kraken.animation.IsPlaying("Die"));
        Assert.False(boss.Defeat);
        Assert.True(Until(() => boss.Defeat, 250));
        Assert.True(Until(() => music.CurrentMusic == "Background", 50));
    }
}
