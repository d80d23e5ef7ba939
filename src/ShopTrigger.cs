/*
 * Shop entrance that stays hidden and without collision until Quest2 is saved as complete. Open
 * reveals it with an animation, and contact with a Player-tagged object starts the shop's OpenShop
 * coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ShopTrigger : MonoBehaviour
{
	public Shop Store;
	public Renderer Mark;
	public Renderer Marker;

	public void Start()
	{
		if(PlayerPrefs.GetString("Quest2") != "Comp")
		{
			collider.enabled = false;
			Mark.enabled = false;
			Marker.enabled = false;
		}
	}

	public IEnumerator Open()
	{
		collider.enabled = true;
		Mark.enabled = true;
		Marker.enabled = true;
		animation.Play("QuestTriggerOpen");
		// The one-second wait lets the opening animation finish before the looping marker
		// animation starts.
		yield return new WaitForSeconds(1);
		animation.Play("QuestTrigger");
	}

	public void OnTriggerEnter(Collider theCollision)
	{
		if(theCollision.gameObject.tag == "Player")
		{
			Store.StartCoroutine(Store.OpenShop());
		}
	}
}
