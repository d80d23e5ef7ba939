/*
 * Exercises screen-level components built from the Game base and World helpers. These are the
 * world map camera and its drag panning, the minimap's objective markers, the music manager's fade
 * coroutines, the HUD readouts for ammo, ticker and health, a gate toggle, a level streamer driven
 * by two trigger areas, render queue setters and a camera-facing speech bubble. Each test adds
 * components to fresh GameObjects, steps frames with Host, and asserts on transforms, texture
 * references, volumes and text.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static QuestParts;

public class ScreenTests : Game
{
    [Fact]
    public void MapButtonSwitchesToAPannableMapAndBack()
    {
        ShipControl player = Start();
        WorldMap map = Map();
        MapCam mapCam = World.Make("MapCamera", new Vector3(0, 200, 0)).AddComponent<MapCam>();
        mapCam.World = map;
        // MapCam follows the player's x and z while keeping its own height.
        player.transform.position = new Vector3(30, 0, 40);
        Host.Frames(2);
        Assert.Equal(30, mapCam.transform.position.x);
        Assert.Equal(40, mapCam.transform.position.z);

        Tap(map.MapButton.guiTexture);
        Assert.True(map.MapMode);
        Assert.Same(map.CamTarget, map.Cam.target);
        Assert.Equal((int)map.MapLayers, Camera.main.cullingMask);
        Assert.True(map.Gui.IsPlaying("GuiFadeOut"));
        // A moved touch with delta (10, -20) pans the camera by -2 units per pixel, taking x from
        // 30 to 10 and z from 40 to 80. Holding the touch 30 more frames stops it at (-400, 300),
        // which the test expects as the pan limits.
        Host.SetTouches(Host.Touch(500, 400, TouchPhase.Moved, 10, -20));
        Host.Frame();
        Assert.Equal(10, mapCam.transform.position.x);
        Assert.Equal(80, mapCam.transform.position.z);
        Host.Frames(30);
        Host.SetTouches();
        Assert.Equal(-400, mapCam.transform.position.x);
        Assert.Equal(300, mapCam.transform.position.z);

        // Leaving map mode makes the player the camera target at once. The culling mask keeps its
        // current value (5 here) and switches to WorldLayers only some frames later.
        Camera.main.cullingMask = 5;
        Tap(map.MapButton.guiTexture);
        Assert.False(map.MapMode);
        Assert.Same(player.transform, map.Cam.target);
        Assert.Equal(5, Camera.main.cullingMask);
        Host.Frames(50);
        Assert.Equal((int)map.WorldLayers, Camera.main.cullingMask);
    }

    [Fact]
    public void MiniMapMarksObjectivesInsideItsRadiusAndPointsAtOnesOutside()
    {
        Start();
        MiniMap map = Find<MiniMap>("Map");
        ObjectiveIcon icon = World.Make("ObjectiveIcon", Vector3.zero).AddComponent<ObjectiveIcon>();
        icon.Map = map;
        Transform pivot = GameObject.Find("CameraPivot").transform;
        // The objective is 100 units ahead, outside the radius, and the challenge is inside it.
        // After one frame the icon sits at the screen centre and the map camera 100 units above
        // the origin.
        map.Objective = new Vector3(0, 8, 100);
        map.Challenge = new Vector3(10, 11, 20);
        Host.Frame();
        Assert.Equal(0.5f, icon.transform.position.x, 3);
        Assert.Equal(0.5f, icon.transform.position.y, 3);
        Assert.Equal(new Vector3(0, 100, 0), map.MapCam.position);
        Assert.Equal(map.Challenge, map.ChallengeMarker.transform.position);
        Assert.Same(map.MarkerTex, map.ChallengeMarker.renderer.sharedMaterial.mainTexture);
        // The challenge marker is placed but stays hidden until ChallengeActive is set.
        Assert.False(map.ChallengeMarker.renderer.enabled);
        // The out-of-range objective gets an arrow on the MapRadius circle around (0, 11, 0),
        // lying along +z toward the objective.
        Vector3 arrow = map.Marker.transform.position;
        Assert.Equal(map.MapRadius, Vector3.Distance(arrow, new Vector3(0, 11, 0)), 2);
        Assert.True(arrow.z > 59 && System.Math.Abs(arrow.x) < 0.01f);

        map.ArrowTex = new Texture2D(1, 1);
        map.ChallengeActive = true;
        Host.Frame();
        Assert.Same(map.ArrowTex, map.Marker.renderer.sharedMaterial.mainTexture);
        Assert.True(map.ChallengeMarker.renderer.enabled);
    }

    [Fact]
    public void MusicCrossfadesDimsAndSilences()
    {
        Start();
        MusicMan music = Find<MusicMan>("Music");
        Host.Frame();
        Assert.Equal("Background", music.CurrentMusic);
        // PlayIntro fades Background to 0.45 within 10 frames. It switches CurrentMusic to Intro
        // only after about 20.
        music.StartCoroutine(music.PlayIntro());
        Host.Frames(10);
        Assert.Equal(0.45f, music.Background.volume, 2);
        Assert.Equal("Background", music.CurrentMusic);
        Host.Frames(10);
        Assert.Equal("Intro", music.CurrentMusic);
        Assert.True(music.Intro.isPlaying);

        music.StartCoroutine(music.PlayBackground());
        Host.Frames(21);
        Assert.Equal(0, music.Intro.volume);
        Assert.Equal(1, music.Background.volume);
        Assert.Equal("Background", music.CurrentMusic);
        music.StartCoroutine(music.Dim());
        Host.Frames(30);
        Assert.Equal(0.2f, music.Background.volume, 2);
        music.StartCoroutine(music.UnDim());
        Host.Frames(30);
        Assert.Equal(1, music.Background.volume);
        music.StartCoroutine(music.PlayBattle());
        Host.Frames(21);
        Assert.Equal(0.5f, music.Battle.volume);
        // Silence fades Battle to zero but leaves it playing and CurrentMusic unchanged.
        // QuestComplete starts the drums within the same call.
        music.StartCoroutine(music.Silence());
        Host.Frames(11);
        Assert.Equal(0, music.Battle.volume);
        Assert.Equal("Battle", music.CurrentMusic);
        Assert.True(music.Battle.isPlaying);
        Assert.False(music.Drums.isPlaying);
        music.QuestComplete();
        Assert.True(music.Drums.isPlaying);
    }

    [Fact]
    public void HudShowsAmmoTheTickerAndTheHealthBar()
    {
        ShipControl player = Start();
        AmmoCount2 ammo = World.Make("Ammo", Vector3.zero).AddComponent<AmmoCount2>();
        ammo.gameObject.AddComponent<GUIText>();
        ammo.Circle = World.Texture("Circle", 0, 0, 10, 10);
        ammo.Images = Enumerable.Range(0, 41).Select(i => (Texture)new Texture2D(1, 1)).ToArray();
        AmmoCount count = World.Make("Count", Vector3.zero).AddComponent<AmmoCount>();
        count.gameObject.AddComponent<GUIText>();
        // 15 of 30 rounds shows "15/30" and picks circle image 15/30 × 40 = 20 of the 41 (indices
        // 0 to 40).
        player.Cannons.Ammo = 15;
        Host.Frames(2);
        Assert.Equal("15/30", ammo.guiText.text);
        Assert.Same(ammo.Images[20], ammo.Circle.texture);
        Assert.Equal("15", count.guiText.text);

        Ticker ticker = Find<Ticker>("Ticker");
        Host.Frames(160);
        // Message sets the text at once and fades alpha in (0.55 after 10 frames, full by 30)
        // while rising from about 0.811. It then fades out by 70 frames, above y 0.86.
        ticker.StartCoroutine(ticker.Message("Hello", Color.white));
        Assert.Equal("Hello", ticker.guiText.text);
        Host.Frames(10);
        Assert.Equal(0.55f, ticker.guiText.material.color.a, 2);
        Assert.Equal(0.811f, ticker.transform.position.y, 3);
        Host.Frames(20);
        Assert.True(ticker.guiText.material.color.a >= 1);
        Host.Frames(40);
        Assert.True(ticker.guiText.material.color.a <= 0);
        Assert.True(ticker.transform.position.y > 0.86f);

        HealthBar2 bar = World.Make("HealthBar", Vector3.zero).AddComponent<HealthBar2>();
        bar.Bar1 = World.Texture("Bar1", 0, 0, 0, 10);
        bar.Bar2 = World.Texture("Bar2", 0, 0, 0, 10);
        // Seg2 to Seg6 are set by reflection through their field names.
        foreach (int i in new[] { 2, 3, 4, 5, 6 }) typeof(HealthBar2).GetField("Seg" + i).SetValue(bar, World.Texture("Seg" + i, 0, 0, 10, 10));
        bar.Seg = new Texture2D(1, 1);
        bar.End = new Texture2D(1, 1);
        bar.Count = World.Make("HealthCount", Vector3.zero).AddComponent<GUIText>();
        // With SmoothHealth at 50, the second segment shows the End cap and the later segments are
        // hidden.
        bar.SmoothHealth = 50;
        Host.Frames(2);
        Assert.Same(bar.End, bar.Seg2.texture);
        Assert.False(bar.Seg3.enabled);
        // Bar1 jumps to the new health at once, at 0.0023 × Screen.width per point. Bar2 and the
        // count follow SmoothHealth down one point per frame: 49 after one frame, 40 after ten
        // more.
        player.Health = 40;
        Host.Frame();
        Assert.Equal(40 * 0.0023f * Screen.width, bar.Bar1.pixelInset.width, 2);
        Assert.Equal(49 * 0.0023f * Screen.width, bar.Bar2.pixelInset.width, 2);
        Assert.Equal("49/50", bar.Count.text);
        Host.Frames(10);
        Assert.Equal("40/50", bar.Count.text);

        Gui gui = Find<Gui>("GUI");
        gui.FadeOut();
        Assert.True(gui.animation.IsPlaying("GuiFadeOut"));
    }

    [Fact]
    public void GateSwingsOpenOnSpaceAndClosesOnTheNext()
    {
        Gate gate = Gate("Gate");
        Host.Frame();
        // The first space swings the two leaves apart within 40 frames, and the next space closes
        // them.
        Host.PressKey("space");
        Host.Frames(40);
        Assert.True(gate.Opened);
        Assert.True(gate.Gate1.localEulerAngles.y <= 160);
        Assert.True(gate.Gate2.localEulerAngles.y >= 200);
        Host.PressKey("space");
        Host.Frames(40);
        Assert.False(gate.Opened);
        Assert.True(gate.Gate1.localEulerAngles.y >= 270);
    }

    [Fact]
    public void LoadObjectsAddsItsLevelOnceAndRemovesIt()
    {
        ShipControl player = Start();
        int built = 0;
        // The registered builder counts its calls, so the test can check the level is added only
        // once.
        Host.SetLevel("Island", () => { built++; World.Make("Island", Vector3.zero); });
        LoadObjects loader = World.Make("Loader", Vector3.zero).AddComponent<LoadObjects>();
        loader.Level = "Island";
        loader.Load = Area<AreaTrigger>("LoadArea", new Vector3(0, 0, -100), null);
        loader.Remove = Area<AreaTrigger>("RemoveArea", new Vector3(0, 0, -200), null);
        // Entering the load area, leaving it and entering again builds the Island a single time.
        foreach (float z in new[] { -100f, 0f, -100f })
        {
            player.transform.position = new Vector3(0, 0, z);
            Host.Frames(2);
        }
        Assert.Equal(1, built);
        Assert.NotNull(GameObject.Find("Island"));
        // Entering the remove area deletes the Island and clears Loaded.
        player.transform.position = new Vector3(0, 0, -200);
        Host.Frames(2);
        player.transform.position = new Vector3(0, 0, 0);
        Host.Frames(2);
        Assert.Null(GameObject.Find("Island"));
        Assert.False(loader.Loaded);
    }

    [Fact]
    public void RenderQueuesAndOldSpeechBubbles()
    {
        GameObject water = World.Make("Water", Vector3.zero);
        water.AddComponent<MeshRenderer>();
        water.AddComponent<RenderQueue>().queue = 3100;
        GameObject group = World.Make("Group", Vector3.zero);
        // Each group gets one child without a renderer next to one with a MeshRenderer. With no
        // queue set, WaterRenderQueue gives its child 3000.
        World.Make("Empty", Vector3.zero, group.transform);
        GameObject child = World.Make("Child", Vector3.zero, group.transform);
        child.AddComponent<MeshRenderer>();
        WaterRenderQueue groupQueue = group.AddComponent<WaterRenderQueue>();
        groupQueue.applyToChildren = true;
        GameObject fleet = World.Make("Fleet", Vector3.zero);
        World.Make("Empty", Vector3.zero, fleet.transform);
        GameObject ship = World.Make("Ship", Vector3.zero, fleet.transform);
        ship.AddComponent<MeshRenderer>();
        RenderQueue fleetQueue = fleet.AddComponent<RenderQueue>();
        fleetQueue.applyToChildren = true;
        fleetQueue.queue = 3200;
        SpeechBubbleOld bubble = World.Make("Bubble", Vector3.zero).AddComponent<SpeechBubbleOld>();
        // The bubble turns toward the camera placed on +x, so its forward x is 1.
        bubble.Cam = World.Make("Cam", new Vector3(10, 0, 0)).transform;
        Host.Frame();
        Assert.Equal(3100, water.renderer.sharedMaterial.renderQueue);
        Assert.Equal(3000, child.renderer.sharedMaterial.renderQueue);
        Assert.Equal(3200, ship.renderer.sharedMaterial.renderQueue);
        Assert.Equal(1, bubble.transform.forward.x, 3);
    }
}
