/*
 * Raises enter or exit as a one-frame pulse when an object named exactly EnemyShip crosses this
 * trigger; each flag resets when its coroutine resumes on the next frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class EnemyAreaTrigger : MonoBehaviour {
	
public bool exit = false;
public bool enter = false;

//Actual Script - If an enemy ship enters/exits this area
	public IEnumerator OnTriggerEnter ( Collider theCollision  ) {
			if(theCollision.gameObject.name == "EnemyShip"){
				enter = true;
				yield return null;
				enter = false;
			}
	}
	
	public IEnumerator OnTriggerExit ( Collider theCollision  ) {
			if(theCollision.gameObject.name == "EnemyShip"){
				exit = true;
				yield return null;
				exit = false;
			}
	}
}
