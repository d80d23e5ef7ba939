/*
 * Runs a smaller enemy ship through patrol, attack and sinking, firing two cannonballs per side.
 * Each physics step FixedUpdate finds the "Player"-tagged object if needed and chooses waypoints
 * beyond 30 units or with no player, AttackPlayer inside 30, or Die once Health is 0 or below.
 * Fresh AttackPlayer and Die coroutines start on every step their mode applies; the shared
 * reloading and sinking flags keep volleys about a second apart and let one run complete the
 * sinking.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AztecScout : MonoBehaviour
{
	public GameObject player;
	public Transform Waypoint1;
	public Transform Waypoint2;
	public Transform Waypoint3;
	public Transform Waypoint4;
	/// <summary>
	/// Values outside 1 to 4 match no block in FollowWaypoints, leaving targetRotation at its
	/// default.
	/// </summary>
	public int currentWaypoint;
	public GameObject Ship;
	public Rigidbody CannonBall;
	public Transform SideCannon1;
	public Transform SideCannon2;
	public Transform SideCannon3;
	public Transform SideCannon4;
	public bool reloading;
	public int Health;
	public GameObject Drop;
	// Set by the first Die run, the only one that drops the loot and removes the ship.
	private bool sinking;
	public ParticleEmitter Wake;
	
	public virtual void FixedUpdate()
	{
		if (player == null)
		{
			player = GameObject.FindWithTag("Player");
		}
		float distance = 0;
		if (Health > 0)
		{
			if (player != null)
			{
				distance = Vector3.Distance(gameObject.transform.position, player.transform.position);
			}
			// distance stays 0 with no player, so the null test is what chooses patrol; exactly 30
			// units matches neither branch.
			if (distance > 30 || player == null)
			{
				FollowWaypoints();
			}
			else if (distance < 30)
			{
				StartCoroutine(AttackPlayer());
			}
		}
		else
		{
			// Restarts every step while dead, so the sinking adds up; only the first run spawns
			// Drop.
			StartCoroutine(Die());
		}
	}
	
	/// <summary>
	/// Every call sinks Ship 0.02 and adds 0.004 to its quaternion x and y; over the 4 s wait at 50
	/// steps per second that totals about 4 units of sinking.
	/// </summary>
	public virtual IEnumerator Die()
	{
		Vector3 shipPosition = Ship.transform.position;
		shipPosition.y -= 0.02f;
		Ship.transform.position = shipPosition;
		Quaternion rotation = Ship.transform.rotation;
		rotation.x += 0.004f;
		Ship.transform.rotation = rotation;
		rotation = Ship.transform.rotation;
		rotation.y += 0.004f;
		Ship.transform.rotation = rotation;
		if (sinking) yield break;
		sinking = true;
		// Drop goes to this object's transform, not Ship's; destruction follows 4 s after the
		// first call.
		yield return new WaitForSeconds(1.4f);
		Wake.emit = false;
		yield return new WaitForSeconds(2.6f);
		Instantiate(Drop, gameObject.transform.position, gameObject.transform.rotation);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Arrival is within 5 units; the ordered blocks let waypoints 1 to 3 hand over in the same
	/// call, while 4 back to 1 applies next step.
	/// </summary>
	public virtual void FollowWaypoints()
	{
		Quaternion targetRotation = default(Quaternion);
		if (currentWaypoint == 1)
		{
			targetRotation = Quaternion.LookRotation(Waypoint1.position - gameObject.transform.position);
			if (Vector3.Distance(gameObject.transform.position, Waypoint1.position) < 5)
			{
				currentWaypoint = 2;
			}
		}
		if (currentWaypoint == 2)
		{
			targetRotation = Quaternion.LookRotation(Waypoint2.position - gameObject.transform.position);
			if (Vector3.Distance(gameObject.transform.position, Waypoint2.position) < 5)
			{
				currentWaypoint = 3;
			}
		}
		if (currentWaypoint == 3)
		{
			targetRotation = Quaternion.LookRotation(Waypoint3.position - gameObject.transform.position);
			if (Vector3.Distance(gameObject.transform.position, Waypoint3.position) < 5)
			{
				currentWaypoint = 4;
			}
		}
		if (currentWaypoint == 4)
		{
			targetRotation = Quaternion.LookRotation(Waypoint4.position - gameObject.transform.position);
			if (Vector3.Distance(gameObject.transform.position, Waypoint4.position) < 5)
			{
				currentWaypoint = 1;
			}
		}
		// At a 0.02 s fixed step this closes 2% of the remaining turn each step.
		gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, targetRotation, Time.deltaTime);
		gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 2);
	}
	
	public virtual IEnumerator AttackPlayer()
	{
		float playerDist = Vector3.Distance(gameObject.transform.position, player.transform.position);
		if (playerDist > 10)
		{
			Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - gameObject.transform.position);
			gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, targetRotation, Time.deltaTime);
			gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 2);
		}
		if (playerDist < 10)
		{
			float strafeRotation = gameObject.transform.eulerAngles.y + 20;
			// SmoothStep at t = 0.02 returns about 0.00118 of the way, so yaw grows roughly 0.024°
			// per step.
			float smoothedY = Mathf.SmoothStep(gameObject.transform.eulerAngles.y, strafeRotation, Time.deltaTime);
			Vector3 rotation = gameObject.transform.eulerAngles;
			rotation.y = smoothedY;
			gameObject.transform.eulerAngles = rotation;
			gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 2);
		}
		RaycastHit hit = default(RaycastHit);
		Debug.DrawRay(gameObject.transform.position, gameObject.transform.right * 11, Color.green);
		// Right-side hits within 14 units fire cannons 3 and 4, provided the first collider on the
		// ray is tagged Player and no volley is reloading.
		if (Physics.Raycast(gameObject.transform.position, gameObject.transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			gameObject.GetComponent<AudioSource>().Play();
			Instantiate(CannonBall, SideCannon3.position + SideCannon3.forward, SideCannon3.rotation);
			Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
			reloading = true;
			// Resuming after the wait, the coroutine checks the left side from wherever the ship
			// is then.
			yield return new WaitForSeconds(1);
			reloading = false;
		}
		Debug.DrawRay(gameObject.transform.position, -gameObject.transform.right * 11, Color.green);
		if (Physics.Raycast(gameObject.transform.position, -gameObject.transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			gameObject.GetComponent<AudioSource>().Play();
			Instantiate(CannonBall, SideCannon1.position + SideCannon1.forward, SideCannon1.rotation);
			Instantiate(CannonBall, SideCannon2.position + SideCannon2.forward, SideCannon2.rotation);
			reloading = true;
			yield return new WaitForSeconds(1);
			reloading = false;
		}
	}
}
