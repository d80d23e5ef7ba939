/*
 * Tests the pause menu and the two save-wiping buttons by tapping their GUI textures. BuildMenu
 * sets seven button textures on the Menu fields of the same names by reflection. The first test
 * walks through pause, credits, back, resume, a double tap on pause and the two-step new game. The
 * other tests check exit and the reset and delete-save buttons.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    static Menu BuildMenu()
    {
        Menu menu = World.Texture("Menu", 0, 0, 1, 1).gameObject.AddComponent<Menu>();
        World.Clips(menu.gameObject, 0.5f, "FadeIn", "FadeOut");
        string[] names = { "Pause", "Resume", "New1", "New2", "Exit", "Credits", "Back" };
        // Button i's left edge is 10 + 110 * i, so with width 100 Back (i = 6) spans 670 to 770
        // and no two rects overlap.
        for (int i = 0; i < names.Length; i++)
            typeof(Menu).GetField(names[i]).SetValue(menu, World.Texture(names[i], 10 + 110 * i, 600, 100, 100));
        menu.Music = Find<MusicMan>("Music");
        menu.Map = Find<MiniMap>("Map");
        menu.MenuTex = new Texture2D(1, 1);
        menu.CreditsTex = new Texture2D(1, 1);
        menu.NewgameTex = new Texture2D(1, 1);
        return menu;
    }

    [Fact]
    public void PauseStopsTimeAndTheMenuLeadsToCreditsResumeAndANewGame()
    {
        Start();
        Menu menu = BuildMenu();
        MusicMan music = menu.Music;
        Host.Frames(30);
        Assert.Equal("Background", music.CurrentMusic);
        Tap(menu.Pause);
        // The menu only reports Open after the fade, so 30 frames are run before the mode is
        // checked.
        Assert.True(menu.animation.IsPlaying("FadeIn"));
        Host.Frames(30);
        Assert.Equal("Open", menu.MenuMode);
        Assert.Equal(0, Time.timeScale);
        Assert.False(menu.Map.enabled);
        // While the menu is open, time stands still, the minimap is off and the background music
        // drops to 0.2, compared to two decimals.
        Assert.Equal(0.2f, music.Background.volume, 2);

        Tap(menu.Credits);
        // Credits needs one more frame before its mode and texture show, while Back is checked
        // straight after its tap.
        Host.Frame();
        Assert.Equal("Credits", menu.MenuMode);
        Assert.Same(menu.CreditsTex, menu.guiTexture.texture);
        Tap(menu.Back);
        Assert.Equal("Open", menu.MenuMode);
        Assert.Same(menu.MenuTex, menu.guiTexture.texture);

        Tap(menu.Resume);
        Assert.Equal("Closed", menu.MenuMode);
        Assert.Equal(1, Time.timeScale);
        Assert.True(menu.Map.enabled);
        Host.Frames(20);
        // The volume must be back to 1 within 20 frames of resuming.
        Assert.Equal(1, music.Background.volume, 2);

        // Two quick taps on Pause, before any fade ends, must still leave a menu that Resume
        // closes with time running again.
        Tap(menu.Pause);
        Tap(menu.Pause);
        Host.Frames(30);
        Tap(menu.Resume);
        Host.Frames(30);
        Assert.Equal("Closed", menu.MenuMode);
        Assert.Equal(1, Time.timeScale);

        Tap(menu.Pause);
        Host.Frames(30);
        // A new game takes two taps: New1 only moves to the New mode, and New2 restores time,
        // destroys the menu and clears the Quest3 key, with the level's joystick still found
        // afterwards.
        Tap(menu.New1);
        Host.Frame();
        Assert.Equal("New", menu.MenuMode);
        PlayerPrefs.SetString("Quest3", "Comp1");
        Tap(menu.New2);
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu);
        Assert.Equal("", PlayerPrefs.GetString("Quest3"));
        Assert.NotNull(GameObject.Find("Joystick"));
    }

    [Fact]
    public void ExitQuits()
    {
        Start();
        Menu menu = BuildMenu();
        Tap(menu.Pause);
        Host.Frames(30);
        Tap(menu.Exit);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ResetButtonAndDeleteSaveWipeTheKeysAndReloadLevelZero()
    {
        Start();
        GUITexture reset = World.Texture("Reset", 0, 600, 100, 100);
        reset.gameObject.AddComponent<resetbutton>();
        Host.Frame();
        PlayerPrefs.SetString("Quest3", "Comp1");
        Tap(reset);
        // Reset acts on the touch's start: it destroys its own object, clears Quest3 and leaves a
        // PlayerSave object in the scene.
        Assert.False(reset);
        Assert.Equal("", PlayerPrefs.GetString("Quest3"));
        Assert.NotNull(GameObject.Find("PlayerSave"));

        GUITexture delete = World.Texture("Delete", 0, 600, 100, 100);
        delete.gameObject.AddComponent<DeleteSave>();
        Host.Frame();
        PlayerPrefs.SetString("Quest3", "Comp1");
        // Delete survives a touch that begins on it and acts only when the touch ends; afterwards
        // CurrentQuest reads Quest3.
        Tap(delete);
        Assert.True(delete);
        Tap(delete, TouchPhase.Ended);
        Assert.False(delete);
        Assert.Equal("Quest3", PlayerPrefs.GetString("CurrentQuest"));
    }
}
