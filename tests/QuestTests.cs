/*
 * Runs the first and third story quests from their saved keys. BuildQuest1 puts Quest1 together
 * from QuestParts with its trigger, three dialogs, three speech bubbles, a disabled Ramirez far
 * away and the Quest2 prefab. The first test sets the key to Active, moves the ship onto the
 * trigger, dismisses the dialogs and weakens Ramirez until he escapes, then checks the keys, the
 * Quest2 clone and the save point. The second test resumes Quest3 from Active2.
 */
using UnityEngine;
using Xunit;
using static QuestParts;

public class QuestTests : Game
{
    static Quest1 BuildQuest1(Vector3 triggerAt)
    {
        GameObject o = World.Make("Quest1", Vector3.zero);
        World.Clips(o, 1, "Quest1Start");
        Quest1 quest = o.AddComponent<Quest1>();
        quest.QuestTrigger = Trigger("QuestTrigger", triggerAt, o.transform);
        quest.QuestMsg = Dialog<QuestMessage>("QuestMsg", o.transform);
        quest.CombatMsg = Dialog<Message>("CombatMsg", o.transform);
        quest.ReturnMsg = Dialog<Message>("ReturnMsg", o.transform);
        quest.AttackSpeech = Speech("AttackSpeech", o.transform);
        quest.HelpSpeech = Speech("HelpSpeech", o.transform);
        quest.EscapeSpeech = Speech("EscapeSpeech", o.transform);
        quest.Ramirez = Ramirez(new Vector3(200, 0, 200), o.transform);
        // Ramirez stays disabled until the combat dialog is dismissed, and the test checks that he
        // is enabled afterwards.
        quest.Ramirez.enabled = false;
        quest.RamirezTrans = quest.Ramirez.transform;
        quest.SanPedro = World.Make("SanPedro", new Vector3(50, 0, 50), o.transform).transform;
        quest.Quest2 = World.Prefab("Quest2");
        return quest;
    }

    static void Okay(MonoBehaviour dialog)
    {
        // Accepts either open clip, so one helper serves both Message and QuestMessage dialogs,
        // then taps the Button field found by reflection.
        Assert.True(Until(() => dialog.animation.IsPlaying("MessageOpen") || dialog.animation.IsPlaying("QuestMessageOpen")));
        Tap((GUITexture)dialog.GetType().GetField("Button").GetValue(dialog));
    }

    [Fact]
    public void Quest1RunsFromItsKeyThroughTheFightToQuest2()
    {
        ShipControl ship = Start();
        Scenery();
        Quest1 quest = BuildQuest1(new Vector3(0, 0, 40));
        FloatingJoystick joystick = Find<FloatingJoystick>("Joystick");
        MiniMap map = Find<MiniMap>("Map");
        Host.Frames(50);
        // With the key unset the objective stays at the origin; only after Active does it move to
        // (106, 11, -61).
        Assert.Equal(Vector3.zero, map.Objective);
        PlayerPrefs.SetString("Quest1", "Active");
        Host.Frames(60);
        Assert.Equal(new Vector3(106, 11, -61), map.Objective);
        // SavePoint2's collider is off while the quest runs and is on again once the quest
        // completes.
        Assert.False(Find<SphereCollider>("SavePoint2").enabled);
        // Placing the ship on the trigger and running two frames is enough to enter it and hand
        // the camera to Ramirez.
        ship.transform.position = quest.QuestTrigger.transform.position;
        Host.Frames(2);
        Assert.False(joystick.enabled);
        Assert.Same(quest.RamirezTrans, Find<ShipCamera>("CameraPivot").target);
        Okay(quest.QuestMsg);
        Okay(quest.CombatMsg);
        Host.Frame();
        Assert.True(quest.Ramirez.enabled);
        Assert.True(joystick.enabled);
        Host.Frames(25);
        Assert.Equal("Battle", Find<MusicMan>("Music").CurrentMusic);

        // Dropping Ramirez to 10 health takes input away within one frame, and his escape must
        // start within 60 frames.
        quest.Ramirez.Health = 10;
        Host.Frame();
        Assert.False(joystick.enabled);
        Assert.True(Until(() => quest.Ramirez.escape, 60));
        Okay(quest.ReturnMsg);
        Host.Frame();
        Assert.Equal("Comp", PlayerPrefs.GetString("Quest1"));
        Assert.Equal("Active", PlayerPrefs.GetString("Quest2"));
        // Exactly one Quest2 clone must exist, so completing the quest spawns it only once.
        Assert.Single(All("Quest2(Clone)"));
        Assert.False(quest);
        Assert.True(Find<SphereCollider>("SavePoint2").enabled);
    }

    [Fact]
    public void Quest3ResumedAtItsSecondStageSkipsTheIntro()
    {
        Start();
        Scenery();
        GameObject o = World.Make("Quest3", Vector3.zero);
        Quest3 quest = o.AddComponent<Quest3>();
        quest.QuestTrigger = Trigger("QuestTrigger", new Vector3(0, 0, 40), o.transform);
        quest.WaypointTrigger = Area<AreaTrigger>("WaypointTrigger", new Vector3(-74, 0, -243), o.transform);
        // Active2 skips the intro: the quest trigger stays off and the objective goes straight to
        // the waypoint with y set to 11, then moves on once the waypoint is reached.
        PlayerPrefs.SetString("Quest3", "Active2");
        Host.Frames(2);
        Assert.Equal(new Vector3(-74, 11, -243), Find<MiniMap>("Map").Objective);
        Assert.False(quest.QuestTrigger.enabled);
        Player.transform.position = quest.WaypointTrigger.transform.position;
        Host.Frames(2);
        Assert.Equal(new Vector3(-187, 11, -208), Find<MiniMap>("Map").Objective);
    }
}
