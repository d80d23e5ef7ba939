/*
 * Turns this object every frame so its forward axis points at Cam.
 */
using UnityEngine;

[System.Serializable]

public class SpeechBubbleOld : MonoBehaviour {

public Transform Cam;

public void Update () {
transform.LookAt(Cam);
}
}
