/*
 * Shows short on-screen messages that fade in while drifting upward, hold, then fade out. Start
 * hides the text. Message sets the text and color, starts Move, then steps alpha by 0.05 on each
 * physics step. Move resets the height to 0.8 and raises it 0.001 per step until it reaches 0.95.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ticker : MonoBehaviour
{
	public virtual void Start ()
	{
		Color Col = guiText.material.color;
		Col.a = 0;
		guiText.material.color = Col;
	}
	
	public virtual IEnumerator Message (string Msg, Color Col)
	{
		guiText.text = Msg;
		guiText.material.color = Col;
		
		Color faded = guiText.material.color;
		faded.a = 0;
		// The alpha of the passed color is discarded, so every message starts invisible and twenty
		// 0.05 steps bring it to about full opacity.
		guiText.material.color = faded;
		
		StartCoroutine(Move());
		
		while(guiText.material.color.a < 1)
		{
			faded = guiText.material.color;
			faded.a += 0.05f;
			guiText.material.color = faded;
			yield return new WaitForFixedUpdate();
		}
		
		yield return new WaitForSeconds(0.5f);
		
		while(guiText.material.color.a > 0)
		{
			faded = guiText.material.color;
			faded.a -= 0.05f;
			guiText.material.color = faded;
			yield return new WaitForFixedUpdate();			
		}
	}
	
	public virtual IEnumerator Move ()
	{
		Vector3 Pos = transform.position;
		Pos.y = 0.8f;
		transform.position = Pos;
		
		while(transform.position.y < 0.95f)
		{
			Pos = transform.position;
			Pos.y += 0.001f;
			transform.position = Pos;
			yield return new WaitForFixedUpdate();
		}
	}
}
