/*
 * Works like the larger fort but with five guns. It fires a three-gun salvo, then a two-gun salvo
 * 2 s later, then waits another 2 s before Reloading clears, giving a 4 s cycle while the player
 * is within 30 units.
 */
using UnityEngine;
using System.Collections;

public class FortHalfAlt : MonoBehaviour {
	public GameObject player;
	public Rigidbody CannonBall;
	public Transform Cannon1;
	public Transform Cannon2;
	public Transform Cannon3;
	public Transform Cannon4;
	public Transform Cannon5;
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
		// Reloading is set inside FireCannons before its first yield, so Update cannot start
		// overlapping salvos.
		if(dist < 30 && Reloading == false && player != null)
		{
			StartCoroutine("FireCannons");
		}
		
	}
	
	IEnumerator FireCannons () {
		audio.Play();
		Instantiate(CannonBall, Cannon1.position + Cannon1.forward * 1.5f, Cannon1.rotation);
		Instantiate(CannonBall, Cannon2.position + Cannon2.forward * 1.5f, Cannon2.rotation);
		Instantiate(CannonBall, Cannon3.position + Cannon3.forward * 1.5f, Cannon3.rotation);
		Reloading = true;
		yield return new WaitForSeconds(2);
		audio.Play();
		Instantiate(CannonBall, Cannon5.position + Cannon5.forward * 1.5f, Cannon5.rotation);
		Instantiate(CannonBall, Cannon4.position + Cannon4.forward * 1.5f, Cannon4.rotation);
		yield return new WaitForSeconds(2);
		Reloading = false;
		
	}
	
	void OnTriggerEnter(Collider theCollision)
	{
		// A hit by a CannonBallN clone removes N Health, and once Health drops below 1 the
		// Destroyed object replaces the fort. For example, Health 4 hit by CannonBall4 falls to 0
		// and the fort is gone.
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
		if(Health < 1)
		{
			Instantiate(Destroyed, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
