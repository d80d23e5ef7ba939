/*
 * Runs a lighter enemy ship the same way as the larger one. It patrols four waypoints while the
 * Player-tagged object is 30 units or more away, approaches and fires three-gun broadsides once
 * the player is nearer, and sinks into a Drop object when Health reaches zero. Its pushes use
 * force 2, and it has no bow guns.
 */
using UnityEngine;
using System.Collections;

public class EnemyShipScout : MonoBehaviour {
	//Player
	public GameObject player;
	//Waypoints
	public Transform Waypoint1;
	public Transform Waypoint2;
	public Transform Waypoint3;
	public Transform Waypoint4;
	public int currentWaypoint;
	//Cannonballs
	public GameObject Ship;
	public Rigidbody CannonBall;
	//Cannons
	public Transform SideCannon1;
	public Transform SideCannon2;
	public Transform SideCannon3;
	public Transform SideCannon4;
	public Transform SideCannon5;
	public Transform SideCannon6;
	//Booleans
	public bool reloading;
	public int Health;
	public GameObject Drop;
	// Set by the first Die run, the only one that drops the loot and removes the ship.
	private bool sinking;
	public ParticleEmitter Wake;
	
	void FixedUpdate () {
	
		if(player == null)
		{
			player = GameObject.FindWithTag("Player");
		}
		
		float dist = 0;
		if(Health > 0)
		{
			if(player != null)
			{
				dist = Vector3.Distance(transform.position, player.transform.position);
			}
			// At exactly 30 units neither branch runs. With no player, dist stays 0 and the ship
			// patrols.
			if(dist > 30 || player == null)
			{			
				FollowWaypoints();
			}
			else if(dist < 30)
			{
				StartCoroutine(AttackPlayer());
			}
		}
		else if (Health <= 0)
		{
			// Started again on every step while Health is at or below zero. Each run adds one
			// small sink nudge, and only the first run goes on to spawn Drop and destroy the ship.
			StartCoroutine(Die());
		}
	}

	IEnumerator Die () {
		// Each run lowers Ship 0.02 units and adds 0.004 to raw quaternion components, not
		// degrees. At a 0.02 s step, about 200 runs sink it roughly 4 units.
		Vector3 sinkPosition = Ship.transform.position;
		sinkPosition.y -= 0.02f;
		Ship.transform.position = sinkPosition;
		Quaternion sinkRotation = Ship.transform.rotation;
		sinkRotation.x += 0.004f;
		Ship.transform.rotation = sinkRotation;
		sinkRotation = Ship.transform.rotation;
		sinkRotation.y += 0.004f;
		Ship.transform.rotation = sinkRotation;
		if (sinking) yield break;
		sinking = true;
		yield return new WaitForSeconds(1.4f);
		Wake.emit = false;
		// The wake has stopped at 1.4 s, and at 4 s the loot spawns and the object is destroyed.
		yield return new WaitForSeconds(2.6f);
		Instantiate(Drop, transform.position, transform.rotation);
		Destroy(gameObject);
}

	public void FollowWaypoints () {
		Quaternion rotation = new Quaternion();
		// Separate ifs let an index that just advanced aim at the next waypoint in the same call.
		// The loop goes 1, 2, 3, 4 and back to 1, advancing on coming within 5 units.
		if (currentWaypoint == 1)
		{
			rotation = Quaternion.LookRotation(Waypoint1.position - transform.position);
			if(Vector3.Distance(transform.position, Waypoint1.position) < 5)
			{
				currentWaypoint = 2;
			}
		}
		if (currentWaypoint == 2)
		{
			rotation = Quaternion.LookRotation(Waypoint2.position - transform.position);
			if(Vector3.Distance(transform.position, Waypoint2.position) < 5)
			{
				currentWaypoint = 3;
			}
		}
		if (currentWaypoint == 3)
		{
			rotation = Quaternion.LookRotation(Waypoint3.position - transform.position);
			if(Vector3.Distance(transform.position, Waypoint3.position) < 5)
			{
				currentWaypoint = 4;
			}
		}
		if (currentWaypoint == 4)
		{
			rotation = Quaternion.LookRotation(Waypoint4.position - transform.position);
			if(Vector3.Distance(transform.position, Waypoint4.position) < 5)
			{
				currentWaypoint = 1;
			}
		}
		// With a 0.02 s fixed step, the heading closes 2% of the remaining angle per step.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime);
		rigidbody.AddRelativeForce(Vector3.forward * 2);
}

	IEnumerator AttackPlayer () {
		// Beyond 10 units it steers at the player, and inside 10 it curves. At exactly 10 only the
		// ray checks run.
		float playerDist = Vector3.Distance(transform.position, player.transform.position);
		if(playerDist > 10)
		{
			Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime);
			
			rigidbody.AddRelativeForce(Vector3.forward * 2);
		}
		if(playerDist < 10)
		{
			// This turns the heading toward 20 degrees further round.
			float strafeRotation = transform.eulerAngles.y + 20;
			// With t = 0.02, SmoothStep yields about 0.0012 of the 20 degrees, near 0.024 degrees
			// per step. The target moves with the yaw, so the curve never ends.
			float smoothedY = Mathf.SmoothStep(transform.eulerAngles.y, strafeRotation, Time.deltaTime);
			Vector3 strafe = transform.eulerAngles;
			strafe.y = smoothedY;
			transform.eulerAngles = strafe;
			
			rigidbody.AddRelativeForce(Vector3.forward * 2);
		}
		
		RaycastHit hit = new RaycastHit();
		Debug.DrawRay(transform.position, transform.right*11, Color.green);
		// The right ray fires cannons 4, 5 and 6, and the left ray fires 1, 2 and 3. After one
		// volley's 1 s wait, the same run can still fire the other side.
		if(Physics.Raycast(transform.position, transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && reloading == false)
		{
			audio.Play();
			Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
			Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
			Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
			reloading = true;
			yield return new WaitForSeconds(1);
			reloading = false;
		}
		Debug.DrawRay(transform.position, -transform.right*11, Color.green);
		if(Physics.Raycast(transform.position, -transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && reloading == false)
		{
			audio.Play();
			Instantiate(CannonBall, SideCannon1.position + SideCannon1.forward, SideCannon1.rotation);
			Instantiate(CannonBall, SideCannon2.position + SideCannon2.forward, SideCannon2.rotation);
			Instantiate(CannonBall, SideCannon3.position + SideCannon3.forward, SideCannon3.rotation);
			reloading = true;
			yield return new WaitForSeconds(1);
			reloading = false;
		}
}
}
