/*
 * Runs an enemy ship on each physics step. While its Health is above zero it cruises a loop of
 * four waypoints. Once the Player-tagged object is nearer than 30 units, it closes in and fires
 * cannonballs along a bow, right or left ray. At zero Health it sinks, stops its wake and leaves a
 * Drop object. The public reloading flag is shared by every running AttackPlayer coroutine and
 * gates all three volleys.
 */
using UnityEngine;
using System.Collections;

public class EnemyShipManOfWar : MonoBehaviour {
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
	public Transform SideCannon7;
	public Transform SideCannon8;
	public Transform SideCannon9;
	public Transform SideCannon10;
	public Transform SideCannon11;
	public Transform SideCannon12;

	public Transform FrontCannonA;
	public Transform FrontCannonB;
	//Booleans
	public bool reloading;
	public ParticleEmitter Wake;
	public int Health;
	public GameObject Drop;
	// Set by the first Die run, the only one that drops the loot and removes the ship.
	private bool sinking;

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
			// dist stays 0 while no player is found, hence the null test. At exactly 30 units
			// neither branch runs, so the ship does nothing that step.
			if(dist > 30 || player == null)
			{		
				FollowWaypoints();
			}
			else if(dist < 30)
			{
				// A new AttackPlayer run starts on every step in range, so several runs may be
				// waiting out a reload at once.
				StartCoroutine(AttackPlayer());
			}
		}
		else if (Health <= 0)
		{
			StartCoroutine(Die());
		}
	}

	IEnumerator Die () {
		// Each run lowers Ship by 0.02 units and adds 0.004 to the raw x and y quaternion
		// components, which are not degrees. With a 0.02 s fixed step, the roughly 200 runs in the
		// 4 s before removal sink it about 4 units.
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
		// Only the first run reaches here. The wake stops after 1.4 s, and at 4 s in all the loot
		// spawns and the object is destroyed, which ends its coroutines.
		yield return new WaitForSeconds(1.4f);
		Wake.emit = false;
		yield return new WaitForSeconds(2.6f);
		Instantiate(Drop, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	public void FollowWaypoints () {
		Quaternion rotation = new Quaternion();
		// These are separate ifs, not else-ifs. Coming within 5 units of a waypoint advances the
		// index, and the next block aims at the new waypoint in the same call. currentWaypoint
		// must be 1 to 4 for a target to be set, and after 4 it wraps to 1.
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
		// Time.deltaTime here is the fixed step, so at 0.02 s the heading closes 2% of the
		// remaining angle per step before the constant forward push of 4.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime);
		rigidbody.AddRelativeForce(Vector3.forward * 4);
	}

	IEnumerator AttackPlayer () {
		float playerDist = Vector3.Distance(transform.position, player.transform.position);
		// Beyond 10 units the ship steers at the player, and inside 10 it curves past. At exactly
		// 10 only the ray checks run.
		if(playerDist > 10)
		{
			Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime);

			rigidbody.AddRelativeForce(Vector3.forward * 5);
		}
		if(playerDist < 10)
		{
			// This turns the heading toward 30 degrees further round, a small part of it each step.
			float strafeRotation = transform.eulerAngles.y + 30;
			// SmoothStep eases its t, so t = 0.02 gives 3·0.02² − 2·0.02³ ≈ 0.0012 of the 30
			// degrees, about 0.036 degrees per step. The target is rebuilt from the current yaw
			// each time, so the ship keeps curving.
			float temp = Mathf.SmoothStep(transform.eulerAngles.y, strafeRotation, Time.deltaTime);
			Vector3 strafe = transform.eulerAngles;
			strafe.y = temp;
			transform.eulerAngles = strafe;

			rigidbody.AddRelativeForce(Vector3.forward * 5);
		}
		RaycastHit hit = new RaycastHit();
		Debug.DrawRay(transform.position, transform.forward*11, Color.green);
		// A volley needs the 14-unit ray to hit a Player-tagged collider with no reload pending.
		// Each ball spawns one unit out along its cannon's forward.
		if(Physics.Raycast(transform.position, transform.forward, out hit, 14) && hit.collider.gameObject.tag == "Player" && reloading == false)
		{
			Instantiate(CannonBall, FrontCannonA.position + FrontCannonA.forward, FrontCannonA.rotation);
			Instantiate(CannonBall, FrontCannonB.position + FrontCannonB.forward, FrontCannonB.rotation);
			reloading = true;
			// The run sleeps through the reload and then goes on to the side checks, so it can
			// fire a broadside a second after the bow pair.
			yield return new WaitForSeconds(1);
			reloading = false;
		}
		Debug.DrawRay(transform.position, transform.right*11, Color.green);
		if(Physics.Raycast(transform.position, transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && reloading == false)
		{
			audio.Play();
			Instantiate(CannonBall,SideCannon7.position + SideCannon7.forward, SideCannon7.rotation);
			Instantiate(CannonBall,SideCannon8.position + SideCannon8.forward, SideCannon8.rotation);
			Instantiate(CannonBall,SideCannon9.position + SideCannon9.forward, SideCannon9.rotation);
			Instantiate(CannonBall,SideCannon10.position + SideCannon10.forward, SideCannon10.rotation);
			Instantiate(CannonBall,SideCannon11.position + SideCannon11.forward, SideCannon11.rotation);
			Instantiate(CannonBall,SideCannon12.position + SideCannon12.forward, SideCannon12.rotation);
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
			Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
			Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
			Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
			reloading = true;
			yield return new WaitForSeconds(1);
			reloading = false;
		}
	}
}
