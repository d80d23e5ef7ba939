/*
 * While the Player-tagged object is within 30 units, this fort fires single shots down and back
 * along its four cannons in the order 1, 2, 3, 4, 3, 2. It fires one every 0.5 s with a sound
 * each, and is destroyed once cannonball hits bring Health below 1.
 */
using UnityEngine;
using System.Collections;

public class FortHalfWave : MonoBehaviour {
	public GameObject player;
	public Rigidbody CannonBall;
	public Transform Cannon1;
	public Transform Cannon2;
	public Transform Cannon3;
	public Transform Cannon4;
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
		if(dist < 30 && Reloading == false && player != null)
		{
			StartCoroutine("FireCannons");
		}
		
	}
	
	IEnumerator FireCannons () {
		// Reloading is set first, before any yield, so Update will not start another run. The
		// sweep takes 3 s in all, including the last wait.
		Reloading = true;
		Instantiate(CannonBall, Cannon1.position + Cannon1.forward * 1.5f, Cannon1.rotation);
		audio.Play();
		yield return new WaitForSeconds(.5f);
		Instantiate(CannonBall, Cannon2.position + Cannon2.forward * 1.5f, Cannon2.rotation);
		audio.Play();
		yield return new WaitForSeconds(.5f);
		Instantiate(CannonBall, Cannon3.position + Cannon3.forward * 1.5f, Cannon3.rotation);
		audio.Play();
		yield return new WaitForSeconds(.5f);
		Instantiate(CannonBall, Cannon4.position + Cannon4.forward * 1.5f, Cannon4.rotation);
		audio.Play();
		yield return new WaitForSeconds(.5f);
		Instantiate(CannonBall, Cannon3.position + Cannon3.forward * 1.5f, Cannon3.rotation);
		audio.Play();
		yield return new WaitForSeconds(.5f);
		Instantiate(CannonBall, Cannon2.position + Cannon2.forward * 1.5f, Cannon2.rotation);
		audio.Play();
		yield return new WaitForSeconds(.5f);
		Reloading = false;
		
	}
	
	void OnTriggerEnter(Collider theCollision)
	{
		// Damage equals the digit in the spawned ball's clone name. Health 5 hit by CannonBall3
		// falls to 2, and a further CannonBall2 hit destroys the fort.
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
