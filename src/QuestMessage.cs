using System.Collections;
using System;
using UnityEngine;
[Serializable]
public class QuestMessage : MonoBehaviour
{
    public bool Okay;
    public GUITexture Button;

    public void Update ()
    {
        // Only taps that begin on the visible button count. Touches are read once a frame, and not
        // while the game is paused.
        if (Time.timeScale > 0 && Button.enabled && Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                if (touches[i].phase == TouchPhase.Began && Button.HitTest(touches[i].position))
                {
                    StartCoroutine(Hit());
                }
            }
        }
    }
    /// <summary>
    /// Okay stays true for about one physics step so other scripts can poll it, then the dialog
    /// closes.
    /// </summary>
    public IEnumerator Hit ()
    {
        Okay = true;
        yield return new WaitForFixedUpdate();
        Okay = false;
        Close();
    }
    public void Open ()
    {
        animation.Play("QuestMessageOpen");
    }
    public void Close ()
    {
        animation.Play("QuestMessageClose");
    }
}
