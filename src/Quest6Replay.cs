/*
 * Runs a replayable boss quest as one coroutine. It looks up scene objects by name or by the
 * "Player" tag, moves the player to a start point, closes the gate and shows a minimap challenge
 * marker. It then waits, in a fixed order, for two area triggers, for Ramirez's health to fall,
 * for an escape trigger and for a completion trigger. After the player confirms the completion
 * message, it grants 500 coins, upgrades the saved "Quest6" progress and destroys itself. Update
 * ends the quest without any reward once the player's health drops below 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Quest6Replay : MonoBehaviour
{
    public FloatingJoystick Joystick;
    public ShipCamera Cam;
    public MiniMap Map;
    public Gate QuestGate;
    public MusicMan Music;
    public TreasureSpawner Treasure;
    public QuestIcon Icon;
    public Shop Store;
    public QuestTrigger QuestTrigger;
    public QuestTrigger QuestCompTrigger;
    public AreaTrigger StartTrigger;
    public AreaTrigger RamirezTrigger;
    public EnemyAreaTrigger EscapeTrigger;
    public QuestMessage QuestMsg;
    public QuestMessage RewardMsg;
    public QuestMessage QuestCompMsg;
    public Animation RamirezSpeech;
    public Animation DamnSpeech;
    public Animation EscapeSpeech;
    public SpeechBubble EscapeBubble;
    public Animation HelpAnim;
    public Transform HelpShip;
    public RamirezDestroyer Ramirez;
    public Transform SanPedro;
    public Transform CompleteTrigger;
    public GameObject NextQuest;
    public ShipControl PlayerStats;
    public Transform Player;
    /// <summary>
    /// Each wait loop checks its condition once per frame and lets the sequence go on only when the
    /// condition holds, so the steps always happen in the written order.
    /// </summary>
    public virtual IEnumerator Start()
    {
        this.Joystick = (FloatingJoystick)GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick));
        Cam = (ShipCamera)GameObject.Find("CameraPivot").GetComponent(typeof(ShipCamera));
        Map = (MiniMap)GameObject.Find("Map").GetComponent(typeof(MiniMap));
        QuestGate = (Gate)GameObject.Find("TeraGate").GetComponent(typeof(Gate));
        Music = (MusicMan)GameObject.Find("Music").GetComponent(typeof(MusicMan));
        this.Treasure = (TreasureSpawner)GameObject.Find("Treasures").GetComponent(typeof(TreasureSpawner));
        Icon = (QuestIcon)GameObject.Find("QuestIconTerasia").GetComponent(typeof(QuestIcon));
        Store = (Shop)GameObject.Find("Shop").GetComponent(typeof(Shop));
        // Update reads PlayerStats every frame. This works because the code of Start up to its
        // first yield runs before the first Update.
        Player = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        PlayerStats = (ShipControl)GameObject.FindWithTag("Player").GetComponent(typeof(ShipControl));
        Player.position = new Vector3(-305f, 2.1f, 70f);
        QuestGate.StartCoroutine_Auto(QuestGate.Close());
        Map.ChallengeActive = true;
        // Challenge is the minimap's target point. It moves to Ramirez's area once StartTrigger is
        // entered.
        Map.Challenge = new Vector3(-334f, 11f, 88f);
        while (!StartTrigger.enter)
        {
            yield return null;
        }
        Music.StartCoroutine_Auto(Music.PlayBattle());
        Map.Challenge = new Vector3(-337f, 11f, 291f);
        while (!RamirezTrigger.enter)
        {
            yield return null;
        }
        QuestGate.StartCoroutine_Auto(QuestGate.Open());
        yield return new WaitForSeconds(1f);
        RamirezSpeech.Play("SpeechBubble");
        // Proceeds once Health is 10 or less. For example, at 11 the loop keeps waiting, and at 10
        // Ramirez is told to escape. If Health never gets that low, the quest stays at this step.
        while (Ramirez.Health > 10)
        {
            yield return null;
        }
        Ramirez.escape = true;
        DamnSpeech.Play("SpeechBubble");
        while (!EscapeTrigger.enter)
        {
            yield return null;
        }
        QuestGate.StartCoroutine_Auto(QuestGate.Close());
        yield return new WaitForSeconds(2f);
        // The bubble is pointed at the player before the animation plays, so the escape line
        // appears over the player's ship.
        EscapeBubble.Target = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        EscapeSpeech.Play("SpeechBubble");
        yield return new WaitForSeconds(4f);
        Music.StartCoroutine_Auto(Music.PlayBackground());
        // The camera shows CompleteTrigger for one second before that trigger is enabled, then
        // holds for two more seconds before returning to the player.
        Cam.target = CompleteTrigger;
        yield return new WaitForSeconds(1f);
        this.QuestCompTrigger.enabled = true;
        yield return new WaitForSeconds(2f);
        Cam.target = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        while (!QuestCompTrigger.enter)
        {
            yield return null;
        }
        // The joystick stays disabled while the completion message is open and is re-enabled only
        // after Okay.
        this.Joystick.Disable();
        Music.QuestComplete();
        QuestCompMsg.Open();
        while (!QuestCompMsg.Okay)
        {
            yield return null;
        }
        Store.Coins = Store.Coins + 500;
        this.Joystick.enabled = true;
        QuestGate.StartCoroutine_Auto(QuestGate.Open());
        // The icon upgrade and the raise of the saved "Quest6" value both depend on its stored value:
        // "Comp1" gives silver and "Comp2", "Comp2" gives gold and "Comp3"; any other value
        // changes neither.
        if (PlayerPrefs.GetString("Quest6") == "Comp1")
        {
            Icon.Silver();
        }
        if (PlayerPrefs.GetString("Quest6") == "Comp2")
        {
            Icon.Gold();
        }
        // The raise below runs after the icon checks, so the icon reflects the value stored before
        // this run.
        Map.ChallengeActive = false;
        if (PlayerPrefs.GetString("Quest6") == "Comp1")
        {
            PlayerPrefs.SetString("Quest6", "Comp2");
        }
        else if (PlayerPrefs.GetString("Quest6") == "Comp2")
        {
            PlayerPrefs.SetString("Quest6", "Comp3");
        }
        Destroy(this.gameObject);
    }

    public virtual void Update()
    {
        // A health of 0 or less clears the challenge marker and destroys this object. That also
        // stops the Start coroutine, so no reward or progress change follows.
        if (PlayerStats.Health < 1)
        {
            Map.ChallengeActive = false;
            Destroy(this.gameObject);
        }
    }
}
