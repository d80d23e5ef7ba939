/*
 * Fires eight cannons one at a time, half a second apart, while the tagged player is within 30
 * units. Reloading is cleared after the last wait, so one wave takes 4 seconds before Update can
 * start the next. OnTriggerEnter scales damage by which numbered cannonball clone hit, and
 * replaces the fort with Destroyed once Health drops below 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FortWave : MonoBehaviour {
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
		// Reloading is set before the first yield, in the same frame Update starts the coroutine,
		// so later frames cannot start a second overlapping wave.
		Reloading = true;
		Instantiate ( CannonBall , Cannon1.position + ( Cannon1.forward * 1.5f ) , Cannon1.rotation );
		audio.Play ( );
		yield return new WaitForSeconds ( 0.5f );
		Instantiate ( CannonBall , Cannon2.position + ( Cannon2.forward * 1.5f ) , Cannon2.rotation );
		audio.Play ( );
		yield return new WaitForSeconds ( 0.5f );
		Instantiate ( CannonBall , Cannon3.position + ( Cannon3.forward * 1.5f ) , Cannon3.rotation );
		audio.Play ( );
		yield return new WaitForSeconds ( 0.5f );
		Instantiate ( CannonBall , Cannon4.position + ( Cannon4.forward * 1.5f ) , Cannon4.rotation );
		audio.Play ( );
		yield return new WaitForSeconds ( 0.5f );
		Instantiate ( CannonBall , Cannon5.position + ( Cannon5.forward * 1.5f ) , Cannon5.rotation );
		audio.Play ( );
		yield return new WaitForSeconds ( 0.5f );
		Instantiate ( CannonBall , Cannon6.position + ( Cannon6.forward * 1.5f ) , Cannon6.rotation );
		audio.Play ( );
		yield return new WaitForSeconds ( 0.5f );
		Instantiate ( CannonBall , Cannon7.position + ( Cannon7.forward * 1.5f ) , Cannon7.rotation );
		audio.Play ( );
		yield return new WaitForSeconds ( 0.5f );
		Instantiate ( CannonBall , Cannon8.position + ( Cannon8.forward * 1.5f ) , Cannon8.rotation );
		audio.Play ( );
		yield return new WaitForSeconds ( 0.5f );
		Reloading = false;
	}
	
	public virtual void OnTriggerEnter ( Collider theCollision ) {
		// Damage equals the digit in the clone's name: a CannonBall3(Clone) hit takes 3, so Health
		// 5 becomes 2. Colliders with any other name deal no damage.
		if ( theCollision.gameObject.name == "CannonBall1(Clone)" )
		{
			Health--;
		}
		if ( theCollision.gameObject.name == "CannonBall2(Clone)" )
		{
			Health -= 2;
		}
		if ( theCollision.gameObject.name == "CannonBall3(Clone)" )
		{
			Health -= 3;
		}
		if ( theCollision.gameObject.name == "CannonBall4(Clone)" )
		{
			Health -= 4;
		}
		if ( theCollision.gameObject.name == "CannonBall5(Clone)" )
		{
			Health -= 5;
		}
		// A large hit can push Health below zero: Health 2 hit by CannonBall5(Clone) becomes -3,
		// which still passes this test.
		if ( Health < 1 )
		{
			Instantiate ( Destroyed , transform.position ,transform.rotation );
			Destroy (gameObject);
		}
	}
	
}
