/*
 * Plays an opening animation, then enables its collider so it can only fire afterwards; a Player
 * entry briefly raises enter and plays the closing animation.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class QuestTrigger : MonoBehaviour
{
	public bool exit;

	public bool enter;

	public bool active;

	public virtual IEnumerator Start()
	{
		animation.Play("QuestTriggerOpen");
		yield return new WaitForSeconds(animation["QuestTriggerOpen"].length);
		animation.Play("QuestTrigger");
		collider.enabled = true;
	}

	public virtual IEnumerator OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.tag == "Player")
		{
			enter = true;
			// Keeps enter true across one yield so polling scripts can observe it.
			yield return typeof(WaitForFixedUpdate);
			enter = false;
			animation.Play("QuestTriggerClose");
		}
	}
}
