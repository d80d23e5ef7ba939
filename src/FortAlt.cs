/*
 * Makes a stationary fort fire two four-gun salvos, 2 s apart, whenever the Player-tagged object
 * is within 30 units. Cannonball hits wear down its Health until a Destroyed object replaces it.
 */
using UnityEngine;
using System.Collections;

public class FortAlt : MonoBehaviour {
	public GameObject player;
	public Rigidbody CannonBall;
	public Transform Cannon1;
	public Transform Cannon2;
	public Transform Cannon3;
	public Transform Cannon4;
	public Transform Cannon5;
	public Transform Cannon6;
	public Transform Cannon7;
	public Transform Cannon8;
	public bool Reloading;

	public int Health;
	public GameObject Destroyed;

	void Update () {
		if(player == null)
		{
			player = GameObject.FindWithTag("Player");
		}
		
		float dist = 0;

       if(player != null)
		{
			dist = Vector3.Distance(transform.position, player.transform.position);
		}
		// FireCannons sets Reloading before its first wait, so no second run starts while one is
		// going. A full cycle lasts 4 s.
		if(dist < 30 && Reloading == false && player != null)
		{
			StartCoroutine("FireCannons");
		}

	}

	IEnumerator FireCannons () {
			audio.Play();
			// Balls spawn 1.5 units out along each cannon's forward.
			Instantiate(CannonBall, Cannon1.position + Cannon1.forward * 1.5f, Cannon1.rotation);
			Instantiate(CannonBall, Cannon2.position + Cannon2.forward * 1.5f, Cannon2.rotation);
			Instantiate(CannonBall, Cannon3.position + Cannon3.forward * 1.5f, Cannon3.rotation);
			Instantiate(CannonBall, Cannon4.position + Cannon4.forward * 1.5f, Cannon4.rotation);
			Reloading = true;
			yield return new WaitForSeconds(2);
			audio.Play();
			Instantiate(CannonBall, Cannon5.position + Cannon5.forward * 1.5f, Cannon5.rotation);
			Instantiate(CannonBall, Cannon6.position + Cannon6.forward * 1.5f, Cannon6.rotation);
			Instantiate(CannonBall, Cannon7.position + Cannon7.forward * 1.5f, Cannon7.rotation);
			Instantiate(CannonBall, Cannon8.position + Cannon8.forward * 1.5f, Cannon8.rotation);
			yield return new WaitForSeconds(2);
			Reloading = false;
		
	}
	
	void OnTriggerEnter(Collider theCollision)
	{
		// Damage is read from the clone name Unity gives a spawned prefab: a CannonBallN clone
		// takes N Health. For example, Health 3 hit by CannonBall2 drops to 1 and the fort
		// survives.
		if(theCollision.gameObject.name == "CannonBall1(Clone)")
		{
			Health -= 1;
		}
		if(theCollision.gameObject.name == "CannonBall2(Clone)")
		{
			Health -= 2;
		}
		if(theCollision.gameObject.name == "CannonBall3(Clone)")
		{
			Health -= 3;
		}
		if(theCollision.gameObject.name == "CannonBall4(Clone)")
		{
			Health -= 4;
		}
		if(theCollision.gameObject.name == "CannonBall5(Clone)")
		{
			Health -= 5;
		}
		// Any trigger entry while Health is already below 1 also destroys the fort.
		if(Health < 1)
		{
			Instantiate(Destroyed, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
