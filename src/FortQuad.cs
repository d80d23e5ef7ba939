/*
 * Works like a four-cannon fort: while the player is within 30 units, Update starts FireCannons,
 * which fires all four muzzles at once. It then holds Reloading true for 2 seconds, so the fort
 * fires at most one volley every 2 seconds. OnTriggerEnter takes one Health per CannonBall(Clone)
 * hit and replaces the fort with Destroyed below 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FortQuad : MonoBehaviour {
	public GameObject player;
	public Rigidbody CannonBall;
	public Transform Cannon1;
	public Transform Cannon2;
	public Transform Cannon3;
	public Transform Cannon4;
	public bool Reloading;
	public int Health;
	public GameObject Destroyed;

	public virtual void Update () {
		if ( player == null )
		{
			player = GameObject.FindWithTag ( "Player" );
		}
		// Distance stays 0 when no player is found, so it is the player != null test that blocks
		// firing in that case.
		var distance = 0.0f;
		if ( player != null )
		{
			distance = Vector3.Distance ( transform.position , player.transform.position );
		}
		if ( distance < 30 && ( !Reloading && player != null ) )
		{
			StartCoroutine ( FireCannons ( ) );
		}
	}
	
	public virtual IEnumerator FireCannons () {
		audio.Play ( );
		Instantiate ( CannonBall , Cannon1.position + ( Cannon1.forward * 1.5f ) , Cannon1.rotation );
		Instantiate ( CannonBall , Cannon2.position + ( Cannon2.forward * 1.5f ) , Cannon2.rotation );
		Instantiate ( CannonBall , Cannon3.position + ( Cannon3.forward * 1.5f ) , Cannon3.rotation );
		Instantiate ( CannonBall , Cannon4.position + ( Cannon4.forward * 1.5f ) , Cannon4.rotation );
		Reloading = true;
		yield return new WaitForSeconds ( 2 );
		Reloading = false;
	}
	
	public virtual void OnTriggerEnter ( Collider theCollision ) {
		if ( theCollision.gameObject.name == "CannonBall(Clone)" )
		{
			Health--;
			if ( Health < 1 )
			{
				Instantiate ( Destroyed , transform.position ,transform.rotation );
				Destroy (gameObject);
			}
		}
	}
	
}
