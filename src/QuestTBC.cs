/*
 * Sends the player to a trigger, shows a message there, and then moves the minimap objective. It
 * never saves progress or destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestTBC : MonoBehaviour
{
    public FloatingJoystick Joystick;
    public MiniMap Map;
    public MusicMan Music;
    public QuestTrigger QuestTrigger;
    public QuestMessage QuestMsg;
    public MeshRenderer QuestMarker;
    public virtual IEnumerator Start()
    {
        this.Joystick = (FloatingJoystick)GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick));
        Map = (MiniMap)GameObject.Find("Map").GetComponent(typeof(MiniMap));
        Music = (MusicMan)GameObject.Find("Music").GetComponent(typeof(MusicMan));
        QuestMarker = (MeshRenderer)GameObject.Find("ObjectiveMarker").GetComponent(typeof(MeshRenderer));
        this.QuestTrigger.enabled = true;
        Map.Objective = new Vector3(-298f, 11f, -285f);
        // The 3D objective marker is hidden, while the minimap still points at the trigger.
        QuestMarker.enabled = false;
        while (!this.QuestTrigger.enter)
        {
            yield return null;
        }
        this.Joystick.Disable();
        QuestMsg.Open();
        while (!QuestMsg.Okay)
        {
            yield return null;
        }
        this.Joystick.enabled = true;
        // After the message is confirmed, the coroutine ends and this object stays in the scene.
        Map.Objective = new Vector3(108f, 11f, -77f);
    }
}
