/*
 * Destroys the GameObject Life seconds after Start begins running as a coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Despawn : MonoBehaviour
{
	public float Life;
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(Life);
		Destroy(gameObject);
	}
}
