/*
 * Stops both particle emitters half a second after spawning, then destroys this object three
 * seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class Splash : MonoBehaviour {

	public ParticleEmitter fountain;
	public ParticleEmitter splash;

	public IEnumerator Start () {
		yield return new WaitForSeconds (0.5f);
		fountain.emit = false;
		splash.emit = false;
		
		yield return new WaitForSeconds (3);
		Destroy(gameObject);
	}
}
