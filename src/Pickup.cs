/*
 * Animates a collectible that grows in from zero scale while spinning, then shrinks and fades once
 * the player touches it. Four seconds after that touch its parent object is removed. The phase
 * string links the trigger to the per-frame animation in Update.
 */
using UnityEngine;
using System.Collections;

public class Pickup : MonoBehaviour {

	public string phase;

	public ParticleSystem Particle1;
	public ParticleSystem Particle2;
	public GameObject Ring;
	public Color color;

	public void Start () {
		phase = "start";
		transform.localScale = new Vector3(0, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3(transform.localScale.x, 0, transform.localScale.z);
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0);
	}
	public void Update () {

		transform.Rotate(new Vector3(0, 1, 0));

		if(phase == "start"){
			// Each frame adds 0.02 per axis, so about 50 frames bring the scale to 1; the rate is
			// per frame, not per second.
			if(transform.localScale.x < 1){
				transform.localScale = new Vector3(transform.localScale.x + 0.02f, transform.localScale.y, transform.localScale.z);
				transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y + 0.02f, transform.localScale.z);
				transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z + 0.02f);

				Particle1.enableEmission = true;
				Particle2.enableEmission = true;

				color.a = Mathf.Lerp(color.a, 0.5f, Time.deltaTime);
				Ring.renderer.material.SetColor("_TintColor", color);
			}
		}
		if(phase == "end"){
			if(transform.localScale.x > 0){
				
				transform.localScale = new Vector3(transform.localScale.x - 0.02f, transform.localScale.y, transform.localScale.z);
				transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - 0.02f, transform.localScale.z);
				transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z - 0.02f);
				
				Particle1.enableEmission = false;
				Particle2.enableEmission = false;

				// Alpha drops by the same 0.02 per frame as the scale, and both stop once x
				// reaches 0.
				color.a = color.a - 0.02f;
				Ring.renderer.material.SetColor("_TintColor", color);
			}
		}
	}
	public IEnumerator OnTriggerEnter (Collider theCollision) {

		if(theCollision.gameObject.tag == "Player"){
			phase = "end";
			yield return new WaitForSeconds (4.0f);
			// The parent is destroyed rather than this object, so the pickup must sit under a
			// parent transform.
			Destroy(transform.parent.gameObject);
		}
	}
}
