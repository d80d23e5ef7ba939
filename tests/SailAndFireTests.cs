/*
 * Drives the player ship through the Game test base. Start() returns the ship, and Drag, Tap and
 * the Host frame and touch calls feed simulated input. The assertions then read transforms, ammo
 * counts and spawned clones. The tests cover camera-relative joystick steering, turning in place
 * on small deflections, the three fire buttons with their ammo cost and reload wait, where
 * cannonballs end up, and the reload image sequence.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SailAndFireTests : Game
{
    [Fact]
    public void JoystickTurnsAndDrivesTheShipCameraRelative()
    {
        ShipControl ship = Start();
        FloatingJoystick joystick = Find<FloatingJoystick>("Joystick");
        Transform pivot = GameObject.Find("CameraPivot").transform;
        // A 90 pixel upward drag from the stick's origin reads as full deflection straight up, (0,
        // 1).
        Drag(200, 200, 200, 290);
        Host.Frame();
        Assert.Equal(0, joystick.position.x, 2);
        Assert.Equal(1, joystick.position.y, 2);

        // The rightward drag is measured against the pivot's right axis. After 250 frames the
        // ship's flat heading must be within about 25 degrees of it (dot product above 0.9), and
        // the ship must have moved more than 5 units along x.
        Drag(200, 200, 290, 200);
        Host.Frames(250);
        Vector3 heading = pivot.right;
        heading.y = 0;
        heading = heading.normalized;
        Assert.True(ship.transform.forward.x * heading.x + ship.transform.forward.z * heading.z > 0.9f);
        Assert.True(ship.transform.position.x > 5);
        Assert.Same(ship.transform, pivot.GetComponent<ShipCamera>().target);
        Assert.True(Vector3.Distance(pivot.position, ship.transform.position) < 3);

        // A touch far from the stick still holds it at full right. Clearing all touches recentres
        // it to zero.
        Host.SetTouches(Host.Touch(800, 300, TouchPhase.Moved));
        Host.Frame();
        Assert.Equal(1, joystick.position.x, 2);
        Host.SetTouches();
        Host.Frame();
        Assert.Equal(0, joystick.position.x, 2);
    }

    [Fact]
    public void SmallDeflectionTurnsWithoutThrust()
    {
        ShipControl ship = Start();
        // A 20 pixel drag turns the ship toward +x but leaves it within 0.01 of the origin, so a
        // small deflection steers without thrust.
        Drag(200, 200, 220, 200);
        Host.Frames(100);
        Assert.True(ship.transform.forward.x > 0.5f);
        Assert.True(Vector3.Distance(ship.transform.position, Vector3.zero) < 0.01f);
    }

    [Fact]
    public void FireButtonsSpawnVolleysThatSpendAmmoAndReload()
    {
        ShipControl ship = Start();
        Cannons cannons = ship.Cannons;
        GUITexture forward = Find<GUITexture>("FireForward");
        Tap(forward);
        var balls = All("CannonBall2(Clone)");
        Assert.Equal(2, balls.Count);
        // One forward volley spawns two balls and spends two shots, leaving 28.
        Assert.Equal(28, cannons.Ammo);
        Assert.True(Vector3.Distance(balls[0].transform.position, cannons.FrontCannonA.position + cannons.FrontCannonA.forward) < 0.1f);

        Host.Frames(10);
        Assert.True(balls[0].transform.position.z > 5);
        // Ten frames after the first volley the battery is still reloading, so this tap spends
        // nothing. After 45 more frames it fires again, from 28 to 26.
        Tap(forward);
        Assert.Equal(28, cannons.Ammo);
        Host.Frames(45);
        Tap(forward);
        Assert.Equal(26, cannons.Ammo);

        // The broadside count follows oz. With oz = 11 the left battery fires five balls (26 to
        // 21), and with oz = 13 the right battery fires six (21 to 15).
        cannons.oz = 11;
        Tap(Find<GUITexture>("FireLeft"));
        Assert.Equal(21, cannons.Ammo);
        Assert.Equal(5, All("CannonBall2(Clone)").Count(b => b.transform.position.x < -1));
        cannons.oz = 13;
        Tap(Find<GUITexture>("FireRight"));
        Assert.Equal(15, cannons.Ammo);
        Assert.Equal(6, All("CannonBall2(Clone)").Count(b => b.transform.position.x > 1));
    }

    [Fact]
    public void BallsSplashOnWaterAndExplodeOnTerrainOrDestroyable()
    {
        ShipControl ship = Start();
        // Two boxes flank the ship, and only the right one is tagged Destroyable. After 60 frames
        // no ball is left, with two splashes and six explosions, and every effect is gone 200
        // frames later.
        Box("Terrain", new Vector3(-8, 2, -1), 2, false);
        GameObject wreck = Box("Wreck", new Vector3(8, 2, -1), 2, false);
        wreck.tag = "Destroyable";
        Tap(Find<GUITexture>("FireForward"));
        Tap(Find<GUITexture>("FireLeft"));
        Tap(Find<GUITexture>("FireRight"));
        Host.Frames(60);
        Assert.Empty(All("CannonBall2(Clone)"));
        Assert.Equal(2, All("Splash(Clone)").Count);
        Assert.Equal(6, All("Explosion(Clone)").Count);
        Host.Frames(200);
        Assert.Empty(All("Splash(Clone)"));
        Assert.Empty(All("Explosion(Clone)"));
    }

    [Fact]
    public void ReloadAnimStepsSixteenImagesOverReloadTime()
    {
        Start();
        GUITexture forward = Find<GUITexture>("FireForward");
        ReloadAnim reload = forward.gameObject.AddComponent<ReloadAnim>();
        reload.Button = forward.GetComponent<Button>();
        // Sixteen images over 1.6 s gives each image 0.1 s. The test expects image 2 ten frames
        // after the tap, and the last image with Reloading cleared once the whole time has passed.
        reload.ReloadTime = 1.6f;
        reload.Images = Enumerable.Range(0, 16).Select(i => (Texture)new Texture2D(1, 1)).ToArray();
        Host.Frame();
        Tap(forward);
        Host.Frame();
        Assert.Same(reload.Images[0], forward.texture);
        Host.Frames(9);
        Assert.Same(reload.Images[2], forward.texture);
        Assert.True(reload.Reloading);
        Host.Frames(72);
        Assert.Same(reload.Images[15], forward.texture);
        Assert.False(reload.Reloading);
    }
}
