/*
 * Drives a fort that fires two volleys of four cannonballs while the object tagged Player is
 * within 30 units, and takes damage from cannonballs. Update looks up the player, measures the
 * distance and starts the FireCannons coroutine. FireCannons keeps Reloading true until both
 * volleys and the final wait finish, so no second cycle can overlap. OnTriggerEnter counts hits
 * and swaps the fort for Destroyed when Health falls below 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FortOct : MonoBehaviour {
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
	/// <summary>
	/// Set true by FireCannons for one cycle. A cycle is four shots, 2 seconds, four shots and 2
	/// seconds, which is about 4 seconds in all.
	/// </summary>
	public bool Reloading;
	public int Health;
	public GameObject Destroyed;

	public virtual void Update () {
		if ( player == null )
		{
			player = GameObject.FindWithTag ( "Player" );
		}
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
		// Each ball spawns 1.5 units ahead of its muzzle along that muzzle's forward axis, with
		// the muzzle's rotation.
		Instantiate ( CannonBall , Cannon1.position + ( Cannon1.forward * 1.5f ) , Cannon1.rotation );
		Instantiate ( CannonBall , Cannon2.position + ( Cannon2.forward * 1.5f ) , Cannon2.rotation );
		Instantiate ( CannonBall , Cannon3.position + ( Cannon3.forward * 1.5f ) , Cannon3.rotation );
		Instantiate ( CannonBall , Cannon4.position + ( Cannon4.forward * 1.5f ) , Cannon4.rotation );
		Reloading = true;
		yield return new WaitForSeconds ( 2 );
		audio.Play ( );
		Instantiate ( CannonBall , Cannon5.position + ( Cannon5.forward * 1.5f ) , Cannon5.rotation );
		Instantiate ( CannonBall , Cannon6.position + ( Cannon6.forward * 1.5f ) , Cannon6.rotation );
		Instantiate ( CannonBall , Cannon7.position + ( Cannon7.forward * 1.5f ) , Cannon7.rotation );
		Instantiate ( CannonBall , Cannon8.position + ( Cannon8.forward * 1.5f ) , Cannon8.rotation );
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
