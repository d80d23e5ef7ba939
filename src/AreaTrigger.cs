/*
 * Sets enter or exit briefly when an object tagged Player enters or leaves this trigger, clearing
 * it again after the next physics step so polling scripts see a pulse.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AreaTrigger : MonoBehaviour
{
	public bool exit;
	public bool enter;
	
	public IEnumerator OnTriggerEnter (Collider theCollision)
	{
		if(theCollision.gameObject.tag == "Player")
		{
			enter = true;
			
			yield return new WaitForFixedUpdate();
			
			enter = false;
		}
	}
	
	public IEnumerator OnTriggerExit (Collider theCollision)
	{
		if(theCollision.gameObject.tag == "Player")
		{
			exit = true;
			
			yield return new WaitForFixedUpdate();
			
			exit = false;
		}
	}
}
