/*
 * Runs an enemy ship. While healthy it patrols four waypoints; once its Health is 45 or less and
 * the Player-tagged object is within 40 units, it closes in, circles and fires. FixedUpdate picks
 * the mode each fixed step and, in attack mode, starts a fresh AttackPlayer coroutine every step.
 * These coroutines share one reloading flag, so a volley from any of them holds back the others
 * for one second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class VayneManOfWar : MonoBehaviour {

	public GameObject player;
	
	public Transform Waypoint1;
	public Transform Waypoint2;
	public Transform Waypoint3;
	public Transform Waypoint4;
	public int currentWaypoint;
	public GameObject Ship;

	public Rigidbody CannonBall;
	public Transform SideCannon1;
	public Transform SideCannon2;
	public Transform SideCannon3;
	public Transform SideCannon4;
	public Transform SideCannon5;
	public Transform SideCannon6;
	public Transform SideCannon7;
	public Transform SideCannon8;
	public Transform SideCannon9;
	public Transform SideCannon10;
	public Transform SideCannon11;
	public Transform SideCannon12;
	public Transform FrontCannonA;
	public Transform FrontCannonB;
	
	public bool reloading;

	public ParticleEmitter Wake;

	public int Health;
	
	public void FixedUpdate () {

		// The player is looked up again whenever it is missing, and while none is found the ship
		// patrols whatever its Health.
		if(player == null){
			player = GameObject.FindWithTag("Player");
		}
		float playerDist = 0;
		if(player != null){

			playerDist = Vector3.Distance(transform.position, player.transform.position);
		}

		if(Health > 45 || player == null){
			FollowWaypoints();
		}
		else{
			if(playerDist < 40 && Health <= 45){
				StartCoroutine(AttackPlayer());
			}
		}
	}

	/// <summary>
	/// Steers toward currentWaypoint and moves on to the next one within 5 units, cycling from 1 to
	/// 4 and back to 1.
	/// </summary>
	public void FollowWaypoints () {
		Quaternion targetRotation = new Quaternion();
		if(currentWaypoint == 1){	 
			targetRotation = Quaternion.LookRotation(Waypoint1.position - transform.position);

			if(Vector3.Distance(transform.position, Waypoint1.position) < 5 )
				currentWaypoint = 2;
		}
		// The checks run in sequence, so a step from 1 to 2 aims at Waypoint2 in the same call.
		// Only the values 1 to 4 select a waypoint.
		if(currentWaypoint == 2){	 
			targetRotation = Quaternion.LookRotation(Waypoint2.position - transform.position);
			
			if(Vector3.Distance(transform.position, Waypoint2.position) < 5 )
				currentWaypoint = 3;
		}
		if(currentWaypoint == 3){	 
			targetRotation = Quaternion.LookRotation(Waypoint3.position - transform.position);
			
			if(Vector3.Distance(transform.position, Waypoint3.position) < 5 )
				currentWaypoint = 4;
		}
		// The wrap to 1 happens after the block for 1 has already run, so the turn toward
		// Waypoint1 starts on the next step.
		if(currentWaypoint == 4){	 
			targetRotation = Quaternion.LookRotation(Waypoint4.position - transform.position);
			
			if(Vector3.Distance(transform.position, Waypoint4.position) < 5 )
				currentWaypoint = 1;
		}


		//Finally rotate!     
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime);

		//Then move!
		this.rigidbody.AddRelativeForce(Vector3.forward * 5);
	}
	
	/// <summary>
	/// The movement part runs at once when the coroutine starts; only the firing part can wait, for
	/// one second after a volley.
	/// </summary>
	public IEnumerator AttackPlayer () {

		float playerDist = Vector3.Distance(transform.position, player.transform.position);
		// Beyond 14 units the ship turns toward the player and pushes forward. At exactly 14 units
		// neither branch moves it.
		if(playerDist > 14){
			Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime);
			
			this.rigidbody.AddRelativeForce(Vector3.forward * 5);
		}
		if(playerDist < 14){

			Vector3 strafeRotation = transform.eulerAngles;
			// Adds 30 degrees to the heading, then smooths it from the current value, nudging the
			// heading a small part of the way.
			strafeRotation.y += 30;
			
			// With a t of 0.02, SmoothStep gives 0.02² × (3 − 0.04) ≈ 0.0012 of the 30 degrees,
			// about 0.035 degrees per step.
			strafeRotation.y = Mathf.SmoothStep(transform.eulerAngles.y, strafeRotation.y, Time.deltaTime);
			transform.eulerAngles = strafeRotation;

			this.rigidbody.AddRelativeForce(Vector3.forward * 5);


		}

		// The same hit is reused for all three rays, each 16 units long, cast forward, right and
		// left from the ship's centre.
		RaycastHit hit = new RaycastHit();
		Debug.DrawRay(transform.position, transform.forward*16, Color.green);
		// A hit ahead fires the two bow guns with no sound; only the side volleys play audio.
		if(Physics.Raycast(transform.position, transform.forward, out hit, 16)){
			if(hit.collider.gameObject.tag == "Player" && !reloading){
				Instantiate(CannonBall, FrontCannonA.position + FrontCannonA.forward, FrontCannonA.rotation);
				Instantiate(CannonBall, FrontCannonB.position + FrontCannonB.forward, FrontCannonB.rotation);
				reloading = true;
				// After a volley the coroutine waits one second, clears reloading and goes on to
				// test the next ray, so one run can fire more than one volley.
				yield return new WaitForSeconds(1);
				reloading = false;
			}
		}

		Debug.DrawRay(transform.position, transform.right*16, Color.green);
		// The right ray fires SideCannon7 to 12, and the left ray fires SideCannon1 to 6.
		if(Physics.Raycast(transform.position, transform.right, out hit, 16)){
			if(hit.collider.gameObject.tag == "Player" && !reloading){
				audio.Play();
				Instantiate(CannonBall, SideCannon7.position + SideCannon7.forward, SideCannon7.rotation);
				Instantiate(CannonBall, SideCannon8.position + SideCannon8.forward, SideCannon8.rotation);
				Instantiate(CannonBall, SideCannon9.position + SideCannon9.forward, SideCannon9.rotation);
				Instantiate(CannonBall, SideCannon10.position + SideCannon10.forward, SideCannon10.rotation);
				Instantiate(CannonBall, SideCannon11.position + SideCannon11.forward, SideCannon11.rotation);
				Instantiate(CannonBall, SideCannon12.position + SideCannon12.forward, SideCannon12.rotation);
				reloading = true;
				yield return new WaitForSeconds(1);
				reloading = false;
			}
		}

		Debug.DrawRay(transform.position, -transform.right*16, Color.green);
		if(Physics.Raycast(transform.position, -transform.right, out hit, 16)){
			if(hit.collider.gameObject.tag == "Player" && !reloading){
				audio.Play();
				Instantiate(CannonBall, SideCannon1.position + SideCannon1.forward, SideCannon1.rotation);
				Instantiate(CannonBall, SideCannon2.position + SideCannon2.forward, SideCannon2.rotation);
				Instantiate(CannonBall, SideCannon3.position + SideCannon3.forward, SideCannon3.rotation);
				Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
				Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
				Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
				reloading = true;
				yield return new WaitForSeconds(1);
				reloading = false;
			}
		}
	}
}
