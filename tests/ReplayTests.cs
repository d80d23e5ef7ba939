/*
 * Tests replays of completed quests, which pay coins and raise their own key. BuildQuest6Replay
 * adds Quest6Replay to a prefab, and the icon's Okay brings up a clone of it. Begin opens the icon
 * dialog and returns that clone, and Finish plays a replay through its triggers to the completion
 * message. The Quest6 test first dies to show that a failed run pays nothing, then wins twice. The
 * Quest5 test wins once after a kraken defeat is set by hand.
 */
using UnityEngine;
using Xunit;
using static QuestParts;

public class ReplayTests : Game
{
    static GameObject BuildQuest6Replay()
    {
        // The running replay is a clone of this object, found by its (Clone) name in Begin.
        GameObject o = World.Prefab("Quest6Replay");
        Quest6Replay replay = o.AddComponent<Quest6Replay>();
        replay.StartTrigger = Area<AreaTrigger>("StartTrigger", new Vector3(-334, 0, 120), o.transform);
        replay.RamirezTrigger = Area<AreaTrigger>("RamirezTrigger", new Vector3(-337, 0, 291), o.transform);
        replay.EscapeTrigger = Area<EnemyAreaTrigger>("EscapeTrigger", new Vector3(-600, 0, 600), o.transform);
        replay.RamirezSpeech = Speech("RamirezSpeech", o.transform);
        replay.DamnSpeech = Speech("DamnSpeech", o.transform);
        replay.EscapeSpeech = Speech("EscapeSpeech", o.transform);
        replay.EscapeBubble = World.Make("EscapeBubble", Vector3.zero, o.transform).AddComponent<SpeechBubble>();
        replay.Ramirez = Ramirez(new Vector3(-500, 0, 500), o.transform);
        replay.CompleteTrigger = World.Make("CompleteTrigger", new Vector3(-200, 0, 200), o.transform).transform;
        replay.QuestCompTrigger = Trigger("QuestCompTrigger", new Vector3(-200, 0, 200), o.transform);
        replay.QuestCompMsg = Dialog<QuestMessage>("QuestCompMsg", o.transform);
        return o;
    }

    static Quest6Replay Begin(QuestIcon icon)
    {
        // A touch ending on the icon opens its dialog; one frame after Okay the clone must exist.
        Tap(icon.guiTexture, TouchPhase.Ended);
        Assert.True(icon.Dialog.IsPlaying("DialogOpen"));
        Tap(icon.Okay);
        Host.Frame();
        return GameObject.Find("Quest6Replay(Clone)").GetComponent<Quest6Replay>();
    }

    static void Visit(Component place)
    {
        Player.transform.position = place.transform.position;
        Host.Frames(2);
    }

    static void Finish(Quest6Replay replay)
    {
        Visit(replay.StartTrigger);
        Visit(replay.RamirezTrigger);
        replay.Ramirez.Health = 10;
        // Weakening Ramirez makes him flee, and moving him onto the escape trigger lets the replay
        // go on to its completion trigger.
        Assert.True(Until(() => replay.Ramirez.escape, 60));
        replay.Ramirez.transform.position = replay.EscapeTrigger.transform.position;
        // Waits for the completion trigger to open and the camera to return to the player before
        // sailing in.
        Assert.True(Until(() => replay.QuestCompTrigger.collider.enabled, 500));
        Assert.True(Until(() => Find<ShipCamera>("CameraPivot").target == Player.transform, 200));
        Visit(replay.QuestCompTrigger);
        // Entering the completion trigger starts the drums at once, and the message opens within
        // ten frames.
        Assert.True(Find<MusicMan>("Music").Drums.isPlaying);
        Assert.True(Until(() => replay.QuestCompMsg.animation.IsPlaying("QuestMessageOpen"), 10));
        Tap(replay.QuestCompMsg.Button);
        Host.Frame();
        // Dismissing the completion message ends with the replay destroyed.
        Assert.False(replay);
    }

    [Fact]
    public void Quest6ReplayFromItsIconPaysAndRaisesItsOwnKey()
    {
        Start();
        WorldMap map = Scenery();
        QuestIcon icon = GameObject.Find("QuestIconTerasia").GetComponent<QuestIcon>();
        icon.ReplayQuest = BuildQuest6Replay();
        // Quest6 starts at Comp1, and Quest3 is set too so the test can check that replays leave
        // it unchanged.
        PlayerPrefs.SetString("Quest3", "Comp1");
        PlayerPrefs.SetString("Quest6", "Comp1");
        Shop shop = Find<Shop>("Shop");
        map.ToMap();
        Host.Frame();

        Quest6Replay replay = Begin(icon);
        Assert.False(map.MapMode);
        Assert.Same(Player.transform, map.Cam.target);
        Assert.True(Find<MiniMap>("Map").ChallengeActive);
        // Dying ends the run: the replay is destroyed in the same frame, the challenge flag
        // clears, the player respawns within 400 frames, and neither the coins nor the key change.
        Player.Health = 0;
        Host.Frame();
        Assert.False(replay);
        Assert.False(Find<MiniMap>("Map").ChallengeActive);
        Assert.True(Until(() => Player.Health > 0, 400));
        Assert.Equal(0, shop.Coins);
        Assert.Equal("Comp1", PlayerPrefs.GetString("Quest6"));

        Finish(Begin(icon));
        // The first win pays 500, shrinks the silver star to 0.3 while the gold star stays at 1,
        // and raises the key to Comp2.
        Assert.Equal(500, shop.Coins);
        Assert.Equal(0.3f, icon.Sstar.localScale.x);
        Assert.Equal(1, icon.Gstar.localScale.x);
        Assert.Equal("Comp2", PlayerPrefs.GetString("Quest6"));
        Assert.Equal("Comp1", PlayerPrefs.GetString("Quest3"));

        Finish(Begin(icon));
        // The second win adds another 500 for 1000 in all, shrinks the gold star to 0.3 and raises
        // the key to Comp3.
        Assert.Equal(1000, shop.Coins);
        Assert.Equal(0.3f, icon.Gstar.localScale.x);
        Assert.Equal("Comp3", PlayerPrefs.GetString("Quest6"));
        Assert.Equal("Comp1", PlayerPrefs.GetString("Quest3"));
    }

    [Fact]
    public void Quest5ReplayAfterTheKrakenRaisesItsOwnKey()
    {
        ShipControl ship = Start();
        Scenery();
        ship.Health = 1000;
        PlayerPrefs.SetString("Quest3", "Comp1");
        PlayerPrefs.SetString("Quest5", "Comp1");
        GameObject o = World.Make("Quest5Replay", Vector3.zero);
        Quest5Replay replay = o.AddComponent<Quest5Replay>();
        replay.QuestTrigger = Trigger("QuestTrigger", new Vector3(547, 0, -144), o.transform);
        // Reuses the kraken boss; Defeat is set by hand below, so the fight itself is skipped.
        replay.Kraken = KrakenTests.BuildKraken(new Vector3(547, 0, -100));
        replay.FinPos = World.Make("FinPos", new Vector3(600, 0, -120), o.transform).transform;
        replay.QuestCompTrigger = Trigger("QuestCompTrigger", new Vector3(600, 0, -120), o.transform);
        replay.QuestCompMsg = Dialog<QuestMessage>("QuestCompMsg", o.transform);
        // Unlike the Quest6 replay, this one needs no icon: it opens its own start trigger within
        // 50 frames.
        Assert.True(Until(() => replay.QuestTrigger.collider.enabled, 50));
        Visit(replay.QuestTrigger);
        replay.Kraken.Defeat = true;
        Assert.True(Until(() => replay.QuestCompTrigger.collider.enabled, 500));
        Host.Frames(60);
        Visit(replay.QuestCompTrigger);
        Assert.True(Until(() => replay.QuestCompMsg.animation.IsPlaying("QuestMessageOpen"), 10));
        Tap(replay.QuestCompMsg.Button);
        Host.Frame();
        Assert.False(replay);
        // Only the replayed quest's key moves from Comp1 to Comp2, while Quest3 stays at Comp1.
        Assert.Equal("Comp2", PlayerPrefs.GetString("Quest5"));
        Assert.Equal("Comp1", PlayerPrefs.GetString("Quest3"));
    }
}
