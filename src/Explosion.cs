using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {

	public ParticleEmitter myParticles;

	/// <summary>
	/// Lifetime is about 3.2 seconds: 0.2 emitting, then 3 for particles to die out before removal.
	/// </summary>
	public IEnumerator Start () {
		//Emit briefly before turning it off
		yield return new WaitForSeconds (0.2f);
		myParticles.emit = false;

		//Destroy itself on completion
		yield return new WaitForSeconds (3.0f);
		Destroy(gameObject);
  	}
}
