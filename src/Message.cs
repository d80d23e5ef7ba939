using UnityEngine;
using System.Collections;

[System.Serializable]
public class Message : MonoBehaviour
{
	public bool Okay;
	public GUITexture Button;
	
	public virtual void Update ()
	{
		// Only fresh touches that start on the enabled button count. Touches are read once a frame,
		// and not while the game is paused.
		if(Time.timeScale > 0 && Button.enabled && Input.touchCount > 0)
		{
			var i  = 0;
			var nbTouch = Input.touches.Length;
			while(i < nbTouch){
				if (Input.touches[i].phase == TouchPhase.Began)
				{
					if(Button.HitTest(Input.touches[i].position))
					{
						StartCoroutine(Hit());
					}
				}
				i++;
			}
		}
	}
	
	/// <summary>
	/// Okay stays true for a single fixed step so other scripts polling it in that window see the
	/// tap. Then it clears and the message closes.
	/// </summary>
	public virtual IEnumerator Hit ()
	{
		Okay = true;
		yield return new WaitForFixedUpdate();
		Okay = false;
		
		Close();
	}
	
	public virtual void Open ()
	{
		animation.Play("MessageOpen");
	}
	
	public virtual void Close ()
	{
		animation.Play("MessageClose");
	}
}
