/*
 * Checks saving through PlayerPrefs. Reaching a Checkpoint writes the location index, health, ammo
 * and coins, and reloading level 0 rebuilds the chosen ship, its stats and the active quest from
 * those keys. A second test follows a hull hit into lost health, sinking, and a respawn at the
 * checkpoint with the saved health.
 */
using UnityEngine;
using Xunit;

public class SaveLoadTests : Game
{
    [Fact]
    public void CheckpointSavesAndLoadBringsTheBoughtShipBack()
    {
        ShipControl ship = Start();
        Shop shop = Find<Shop>("Shop");
        ship.Health = 40;
        ship.Cannons.Ammo = 12;
        shop.Coins = 350;
        Checkpoint point = Find<Checkpoint>("SavePoint2");
        // Putting the ship on SavePoint2 for one frame stores index 2 with the current stats. The
        // ticker then shows the save message, and the checkpoint fire sits 7 units along the
        // point's up axis.
        ship.transform.position = point.location;
        Host.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("Location"));
        Assert.Equal(40, PlayerPrefs.GetInt("Health"));
        Assert.Equal(12, PlayerPrefs.GetInt("Ammo"));
        Assert.Equal(350, PlayerPrefs.GetInt("Coins"));
        Playerprefs watcher = World.Make("Playerprefs", Vector3.zero).AddComponent<Playerprefs>();
        Host.Frame();
        Assert.Equal(350, watcher.coins);
        Assert.Equal("Game Saved", Find<GUIText>("Ticker").text);
        Assert.Equal(point.transform.position + point.transform.up * 7, point.Fire.position);

        // These keys are written directly before the reload. Ship 2 must replace ship 1, and only
        // the Quest3 prefab may appear.
        PlayerPrefs.SetInt("CurrentShip", 2);
        PlayerPrefs.SetString("Quest3", "Active");
        Application.LoadLevel(0);
        Host.Frames(3);
        ship = Player;
        Assert.Equal("PlayerShip2(Clone)", ship.name);
        Assert.Equal(point.location, ship.transform.position);
        Assert.Equal(40, ship.Health);
        Assert.Equal(12, ship.Cannons.Ammo);
        Assert.Equal(350, Find<Shop>("Shop").Coins);
        Assert.Single(All("Quest3(Clone)"));
        Assert.Empty(All("Quest1(Clone)"));
        Assert.Empty(All("PlayerShip1(Clone)"));
    }

    [Fact]
    public void HullHitsCostHealthAndASunkShipRespawnsAtTheCheckpoint()
    {
        ShipControl ship = Start();
        GUITexture bar = World.Texture("HealthBar", 0, 0, 0, 10);
        bar.gameObject.AddComponent<HealthBar>();
        ship.Health = 44;
        ship.transform.position = Find<Checkpoint>("SavePoint2").location;
        Host.Frames(2);
        // A CannonBall3 spawned on the ship takes 3 health (44 to 41). The bar width is health ×
        // 0.003 × Screen.width.
        Object.Instantiate(World.Ball("CannonBall3"), ship.transform.position, Quaternion.identity);
        Host.Frames(2);
        Assert.Equal(41, ship.Health);
        Assert.Equal(41 * 0.003f * Screen.width, bar.pixelInset.width, 2);

        // At zero health the ship stays for 100 frames while sinking below y = -1. Within 60 more
        // frames it is destroyed, and a new player appears at the checkpoint with 44, the health
        // saved there.
        ship.Health = 0;
        Host.Frames(100);
        Assert.True(ship);
        Assert.True(ship.transform.position.y < -1);
        Host.Frames(60);
        Assert.False(ship);
        ShipControl next = Player;
        Assert.Equal(Find<Checkpoint>("SavePoint2").location, next.transform.position);
        Assert.Equal(44, next.Health);
    }
}
