/*
 * Tests the shop end to end. A trigger zone or the map's shop icon opens it, and a swipe scrolls
 * the ship strip and snaps to a ship. Buy and Okay spend coins and swap the player ship, and the
 * refill dialog restores health and ammo for a fixed price while the coin counter animates.
 * BuildShip wires each Ship's GUI textures and spawn prefab by hand, and OpenByTrigger moves the
 * player into a trigger box so the shop starts opening.
 */
using UnityEngine;
using Xunit;
using static QuestParts;

public class ShopTests : Game
{
    /// <summary>
    /// Okay and MoneyOkay are offset by 10 × number pixels, so the buttons of different ships never
    /// share a tap point. All dialog textures start fully transparent. The spawn prefab is read by
    /// reflection from the SaveLoad field named Ship plus the number.
    /// </summary>
    static Ship BuildShip(Shop shop, int number, int price, float x)
    {
        Ship ship = World.Make("Ship" + number, Vector3.zero, shop.transform).AddComponent<Ship>();
        ship.Shop = shop;
        ship.ShipNum = number;
        ship.Price = price;
        ship.ShipInfo = World.Texture("ShipInfo", x, 500, 100, 50, ship.transform);
        ship.ShipIcon = World.Texture("ShipIcon", x, 400, 100, 100, ship.transform);
        ship.Cost = World.Texture("Cost", x, 350, 100, 40, ship.transform);
        ship.Buy = World.Texture("Buy", x, 300, 100, 40, ship.transform);
        ship.Dialog = World.Texture("Dialog", 300, 250, 400, 200, ship.transform);
        ship.Okay = World.Texture("Okay", 320 + 10 * number, 260, 5, 40, ship.transform);
        ship.Cancel = World.Texture("Cancel", 600, 260, 80, 40, ship.transform);
        ship.MoneyDialog = World.Texture("MoneyDialog", 300, 250, 400, 200, ship.transform);
        ship.MoneyOkay = World.Texture("MoneyOkay", 450 + 10 * number, 260, 5, 40, ship.transform);
        foreach (GUITexture dialog in new[] { ship.Dialog, ship.Okay, ship.Cancel, ship.MoneyDialog, ship.MoneyOkay }) dialog.color = new Color(1, 1, 1, 0);
        ship.PurchasedTexture = new Texture2D(1, 1);
        ship.Spawn = (GameObject)typeof(SaveLoad).GetField("Ship" + number).GetValue(Find<SaveLoad>("PlayerSave"));
        return ship;
    }

    static Shop OpenByTrigger(ShipControl player)
    {
        ShopTrigger trigger = Box("ShopTrigger", new Vector3(0, 0, -40), 4, true).AddComponent<ShopTrigger>();
        World.Clips(trigger.gameObject, 1, "QuestTriggerOpen", "QuestTrigger");
        trigger.Store = Find<Shop>("Shop");
        // Both marker fields share the single renderer on the trigger.
        trigger.Mark = trigger.Marker = trigger.gameObject.AddComponent<MeshRenderer>();
        Host.Frame();
        player.transform.position = trigger.transform.position;
        Host.Frame();
        return trigger.Store;
    }

    [Fact]
    public void ShopOpensFromItsZoneSnapsToASwipedShipAndSellsIt()
    {
        PlayerPrefs.SetString("Quest2", "Comp");
        ShipControl player = Start();
        Shop shop = Find<Shop>("Shop");
        Ship second = BuildShip(shop, 2, 300, 400);
        Ship third = BuildShip(shop, 3, 1000, 600);
        shop.Coins = 500;
        player.transform.position = new Vector3(5, 0, 5);
        Host.Frame();
        Assert.Equal("Closed", shop.Mode);
        OpenByTrigger(player);
        Assert.Equal("Opening", shop.Mode);
        Assert.True(Until(() => shop.Fader.color.a >= 0.5f, 50));
        Host.Frame();
        Assert.Equal((int)shop.ShopLayers, Camera.main.cullingMask);
        Assert.True(GameObject.Find("GUI").GetComponent<Animation>().IsPlaying("GuiDisable"));
        Assert.True(Until(() => shop.Mode == "Open", 100));

        // A -150 pixel swipe moves the strip to x 0.2 in one frame. After release it snaps within
        // 20 frames to 0.187, the slot of ship 2.
        Host.SetTouches(Host.Touch(500, 384, TouchPhase.Moved, -150, 0));
        Host.Frame();
        Host.SetTouches();
        Assert.Equal(0.2f, shop.Ships.position.x, 3);
        Host.Frames(20);
        Assert.Equal(2, shop.CurrentShip);
        Assert.Equal(0.187f, shop.Ships.position.x, 3);

        // Ship 2 costs 300 against 500 coins. Buy shows the confirm dialog at half alpha, and Okay
        // leaves 200 coins and stores CurrentShip 2. A frame later PlayerShip2 replaces the player
        // at the same spot.
        Tap(second.Buy);
        Assert.Equal(0.5f, second.Dialog.color.a);
        Vector3 at = player.transform.position;
        Tap(second.Okay);
        Assert.Equal(200, shop.Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentShip"));
        Host.Frame();
        Assert.False(player);
        Assert.Equal("PlayerShip2(Clone)", Player.name);
        Assert.True(Vector3.Distance(at, Player.transform.position) < 0.1f);

        // Pushing the strip to -0.1 snaps it to ship 3. Its 1000 price exceeds the 200 coins, so
        // Buy opens the money dialog instead of the confirm dialog.
        shop.Ships.position = new Vector3(-0.1f, 0, 0);
        Assert.True(Until(() => shop.CurrentShip == 3 && shop.Mode == "Open", 200));
        Tap(third.Buy);
        Assert.Equal(0.5f, third.MoneyDialog.color.a);
        Assert.NotEqual(0.5f, third.Dialog.color.a);
        Tap(third.MoneyOkay);
        Assert.Equal(0, third.MoneyDialog.color.a);

        // Closing the shop restores the world culling mask and plays the GUI enable animation.
        Tap(shop.ShopButton.guiTexture);
        Assert.True(Until(() => shop.Mode == "Closed", 100));
        Assert.Equal((int)shop.WorldLayers, Camera.main.cullingMask);
        Assert.True(GameObject.Find("GUI").GetComponent<Animation>().IsPlaying("GuiEnable"));
    }

    [Fact]
    public void ShopIconOnTheMapOpensTheShopAndClosingReturnsToTheMap()
    {
        Start();
        Shop shop = Find<Shop>("Shop");
        WorldMap map = Map();
        ShopIcon icon = World.Texture("ShopIcon", 600, 400, 50, 50).gameObject.AddComponent<ShopIcon>();
        icon.Store = shop;
        icon.Map = map;
        ShopIconDisable disable = icon.gameObject.AddComponent<ShopIconDisable>();
        disable.Icon = icon;
        Host.Frame();
        // The icon and its texture are hidden after the first frame until Enable is called. A tap
        // outside map mode leaves the shop closed.
        Assert.False(icon.enabled);
        Assert.False(icon.guiTexture.enabled);
        disable.Enable();
        Tap(icon.guiTexture, TouchPhase.Ended);
        Assert.Equal("Closed", shop.Mode);
        map.ToMap();
        Tap(icon.guiTexture, TouchPhase.Ended);
        // When opened from the map, closing clears FromMap and returns to MapLayers without the
        // GUI enable animation.
        Assert.True(shop.FromMap);
        Assert.True(Until(() => shop.Mode == "Open", 150));
        Tap(shop.ShopButton.guiTexture);
        Assert.True(Until(() => shop.Mode == "Closed", 100));
        Assert.False(shop.FromMap);
        Assert.Equal((int)shop.MapLayers, Camera.main.cullingMask);
        Assert.False(GameObject.Find("GUI").GetComponent<Animation>().IsPlaying("GuiEnable"));
    }

    [Fact]
    public void RefillCostsTwoHundredOrOpensTheMoneyDialogAndTheCounterCountsToTheTotal()
    {
        ShipControl player = Start();
        Shop shop = Find<Shop>("Shop");
        HealthDialog refill = shop.Refill;
        CoinCount counter = World.Make("Coins", Vector3.zero).AddComponent<CoinCount>();
        counter.gameObject.AddComponent<GUIText>();
        counter.Gold = shop;
        counter.Increment = 10;
        counter.NegColor = Color.red;
        shop.Coins = 250;
        player.Health = 10;
        player.Cannons.Ammo = 1;
        Host.Frame();
        shop.Mode = "Open";
        // Okay does nothing before the refill dialog opens. A stationary touch at (100, 50) opens
        // it, showing "10/50".
        Tap(refill.Okay);
        Assert.Equal(10, player.Health);
        Host.SetTouches(Host.Touch(100, 50, TouchPhase.Stationary));
        Host.Frame();
        Assert.Equal("Open", refill.Mode);
        Assert.Equal("10/50", refill.HealthText.text);
        // A refill costs 200: 250 coins become 50, health goes to 50 and ammo to 30.
        Tap(refill.Okay);
        Assert.Equal(50, player.Health);
        Assert.Equal(30, player.Cannons.Ammo);
        Assert.Equal(50, shop.Coins);
        Assert.Equal("Closed", refill.Mode);

        // The counter moves Increment (10) per frame toward the new total, tinted NegColor while
        // falling. It reads 250, then 240, then 50 after 20 more frames.
        Assert.Equal("250g", counter.guiText.text);
        Host.Frame();
        Assert.Equal("240g", counter.guiText.text);
        Assert.Equal(Color.red.r, counter.guiText.material.color.r);
        Host.Frames(20);
        Assert.Equal("50g", counter.guiText.text);

        // With only 50 coins, a second refill is refused and shows the money dialog.
        refill.Open();
        Tap(refill.Okay);
        Assert.Equal(50, shop.Coins);
        Assert.Equal(0.5f, refill.MoneyDialog.color.a);
        Tap(refill.MoneyOkay);
        Assert.Equal(0, refill.MoneyDialog.color.a);

        // Counting up 100 in steps of 3 takes 34 steps. The test expects exactly 150 after 40
        // frames, not an overshoot to 151.
        counter.Increment = 3;
        shop.Coins = 150;
        Host.Frames(40);
        Assert.Equal("150g", counter.guiText.text);
    }
}
