/*
 * Sinks and tilts Ship while its splash fades. Update starts a new Die coroutine every frame, so
 * each frame lowers the ship 0.02 units and nudges the raw quaternion x and y by 0.001. The
 * earliest coroutine stops Watersplash after 2 seconds and destroys this object after 5.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class Sinking : MonoBehaviour {
	
	public GameObject Ship;
	public ParticleEmitter Watersplash;

	public void Start () {
	
	}
	

	public void Update () {
		StartCoroutine("Die");
	}
	
	public IEnumerator Die () {
	Vector3 position = Ship.transform.position;
	position.y -= 0.02f;
	Ship.transform.position = position;
	Quaternion rotation = Ship.transform.rotation;
	rotation.x += 0.001f;
	Ship.transform.rotation = rotation;
	rotation = Ship.transform.rotation;
	rotation.y += 0.001f;
	Ship.transform.rotation = rotation;
	yield return new WaitForSeconds(2);
	Watersplash.emit = false;
	yield return new WaitForSeconds(3);
	Destroy(gameObject);
	}
}
