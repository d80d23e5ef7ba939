/*
 * Raises hit for a single frame when a trigger named after one of five cannonball clones enters,
 * so a reader of hit sees each impact once.
 */
using UnityEngine;
using System.Collections;

public class HullCollision : MonoBehaviour {

	public bool hit;

	public IEnumerator OnTriggerEnter (Collider theCollision) {

		if(theCollision.gameObject.name == "CannonBall1(Clone)"){

				hit = true;

				// The coroutine resumes next frame and clears the flag; the names differ, so at
				// most one branch runs.
				yield return null;
				hit = false;
		}
		if(theCollision.gameObject.name == "CannonBall2(Clone)"){
			
			hit = true;
			
			yield return null;
			hit = false;
		}
		if(theCollision.gameObject.name == "CannonBall3(Clone)"){
			
			hit = true;
			
			yield return null;
			hit = false;
		}
		if(theCollision.gameObject.name == "CannonBall4(Clone)"){
			
			hit = true;
			
			yield return null;
			hit = false;
		}
		if(theCollision.gameObject.name == "CannonBall5(Clone)"){
			
			hit = true;
			
			yield return null;
			hit = false;
		}
	}
}
