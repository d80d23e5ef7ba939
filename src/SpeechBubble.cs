/*
 * Eases a GUI speech bubble each frame toward a point above and to the right of Target on screen;
 * Speak plays its animation.
 */
using UnityEngine;

[System.Serializable]
public class SpeechBubble : MonoBehaviour
{
	public Transform Target;
	
	public virtual void Update ()
	{
		if(Target != null)
		{
			var Pos = Camera.main.WorldToScreenPoint(Target.position);
			Vector3 NewPos = transform.position;
			// At 60 fps, deltaTime*10 closes about a sixth of the gap per frame.
			NewPos.x = Mathf.Lerp(NewPos.x, Pos.x / Screen.width + 0.08f, Time.deltaTime * 10);
			NewPos.y = Mathf.Lerp(NewPos.y, Pos.y / Screen.height + 0.25f, Time.deltaTime * 10);
			transform.position = NewPos;
		}
	}
	
	public virtual void Speak ()
	{
		animation.Play("SpeechBubble");
	}
}
