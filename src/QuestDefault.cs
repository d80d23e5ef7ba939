/*
 * Runs a one-time quest that sits idle until the saved "CurrentQuest" value becomes "Quest4". It
 * then enables the quest trigger, closes the gate and guides the player with minimap objectives.
 * It shows San Pedro and a briefing message, plays battle music after the start area, and waits
 * for the completion trigger. After the completion message is confirmed, it saves "Quest5" as the
 * current quest, spawns NextQuest and destroys itself, so quests pass control along through
 * PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestDefault : MonoBehaviour
{
    public FloatingJoystick Joystick;
    public ShipCamera Cam;
    public MiniMap Map;
    public Gate QuestGate;
    public MusicMan Music;
    public QuestTrigger QuestTrigger;
    public QuestTrigger QuestCompTrigger;
    public AreaTrigger StartTrigger;
    public QuestMessage QuestMsg;
    public QuestMessage QuestCompMsg;
    public SpeechBubble Speech;
    public Transform SanPedro;
    public GameObject NextQuest;
    public virtual IEnumerator Start()
    {
        this.Joystick = (FloatingJoystick)GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick));
        Cam = (ShipCamera)GameObject.Find("CameraPivot").GetComponent(typeof(ShipCamera));
        Map = (MiniMap)GameObject.Find("Map").GetComponent(typeof(MiniMap));
        QuestGate = (Gate)GameObject.Find("Gate").GetComponent(typeof(Gate));
        Music = (MusicMan)GameObject.Find("Music").GetComponent(typeof(MusicMan));
        // The check repeats every frame. This object can therefore exist before its turn in the
        // chain and wait there.
        while (PlayerPrefs.GetString("CurrentQuest") != "Quest4")
        {
            yield return null;
        }
        this.QuestTrigger.enabled = true;
        QuestGate.StartCoroutine_Auto(QuestGate.Close());
        Map.Objective = new Vector3(106f, 11f, -61f);
        while (!this.QuestTrigger.enter)
        {
            yield return null;
        }
        this.Joystick.Disable();
        // The camera is moved to San Pedro one second before the briefing opens, and it returns to
        // the player only after Okay.
        Cam.target = SanPedro;
        yield return new WaitForSeconds(1f);
        QuestMsg.Open();
        while (!QuestMsg.Okay)
        {
            yield return null;
        }
        Cam.target = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
        this.Joystick.enabled = true;
        Map.Objective = new Vector3(-187f, 11f, -208f);
        while (!StartTrigger.enter)
        {
            yield return null;
        }
        Music.StartCoroutine_Auto(Music.PlayBattle());
        Map.Objective = new Vector3(-278f, 11f, -118f);
        // The completion trigger is enabled only after the start area has been reached.
        this.QuestCompTrigger.enabled = true;
        while (!QuestCompTrigger.enter)
        {
            yield return null;
        }
        Music.StartCoroutine_Auto(Music.PlayBackground());
        QuestGate.StartCoroutine_Auto(QuestGate.Open());
        this.Joystick.Disable();
        Music.QuestComplete();
        QuestCompMsg.Open();
        while (!QuestCompMsg.Okay)
        {
            yield return null;
        }
        this.Joystick.enabled = true;
        // Saving "Quest5" and spawning NextQuest at the world origin passes the chain on, and
        // destroying this object ends its coroutine.
        PlayerPrefs.SetString("CurrentQuest", "Quest5");
        Instantiate(NextQuest, Vector3.zero, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
