/*
 * Controls an enemy ship that patrols four waypoints and attacks the player inside 30 units.
 * Compared with the cruiser, it pushes harder while attacking, circles faster and carries four
 * guns per side. FixedUpdate picks patrol, attack or sinking each physics step. AttackPlayer
 * coroutines share the reloading flag, so a single volley pauses all firing for a second. The
 * sinking flag restricts the drop and Destroy to the first Die run.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnemyShipDestroyer : MonoBehaviour
{
	public GameObject player;

	public Transform Waypoint1;

	public Transform Waypoint2;

	public Transform Waypoint3;

	public Transform Waypoint4;

	/// <summary>
	/// Waypoint index; only 1 to 4 choose a target, stepping 1→2→3→4→1.
	/// </summary>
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

	public Transform FrontCannonA;

	public Transform FrontCannonB;

	/// <summary>
	/// True for the second after any volley; every AttackPlayer run reads it, so no two volleys
	/// fire within that second.
	/// </summary>
	public bool reloading;

	/// <summary>
	/// While above zero the ship patrols or attacks; at zero or below each step starts another Die
	/// run.
	/// </summary>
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
		float distance = 0f;
		if (Health > 0)
		{
			if (player != null)
			{
				distance = Vector3.Distance(transform.position, player.transform.position);
			}
			// With no player found the ship patrols; at exactly 30 units neither branch runs.
			if (distance > 30f || player == null)
			{
				FollowWaypoints();
			}
			else if (distance < 30f)
			{
				// Starts a fresh coroutine each step within range; the earlier ones may still be
				// waiting out a reload.
				StartCoroutine(AttackPlayer());
			}
		}
		else
		{
			// Starts another Die coroutine every step while Health is not positive, so sinking
			// accumulates; only the first coroutine reaches Instantiate and Destroy.
			StartCoroutine(Die());
		}
	}

	public virtual IEnumerator Die()
	{
		Vector3 position = this.Ship.transform.position;
		position.y -= 0.02f;
		this.Ship.transform.position = position;
		Quaternion rotation = this.Ship.transform.rotation;
		// Raw quaternion components are nudged, not Euler angles.
		rotation.x += 0.004f;
		this.Ship.transform.rotation = rotation;
		rotation = this.Ship.transform.rotation;
		rotation.y += 0.004f;
		this.Ship.transform.rotation = rotation;
		if (sinking) yield break;
		sinking = true;
		yield return new WaitForSeconds(1.4f);
		Wake.emit = false;
		yield return new WaitForSeconds(2.6f);
		Instantiate(Drop, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	public virtual void FollowWaypoints()
	{
		Quaternion toRotation = default(Quaternion);
		// Blocks run in order without else, so arriving at a waypoint can switch the target to the
		// next one within this call.
		if (currentWaypoint == 1)
		{
			toRotation = Quaternion.LookRotation(Waypoint1.position - transform.position);
			if (Vector3.Distance(transform.position, Waypoint1.position) < 5f)
			{
				currentWaypoint = 2;
			}
		}
		if (currentWaypoint == 2)
		{
			toRotation = Quaternion.LookRotation(Waypoint2.position - transform.position);
			if (Vector3.Distance(transform.position, Waypoint2.position) < 5f)
			{
				currentWaypoint = 3;
			}
		}
		if (currentWaypoint == 3)
		{
			toRotation = Quaternion.LookRotation(Waypoint3.position - transform.position);
			if (Vector3.Distance(transform.position, Waypoint3.position) < 5f)
			{
				currentWaypoint = 4;
			}
		}
		if (currentWaypoint == 4)
		{
			toRotation = Quaternion.LookRotation(Waypoint4.position - transform.position);
			if (Vector3.Distance(transform.position, Waypoint4.position) < 5f)
			{
				currentWaypoint = 1;
			}
		}
		// The blend weight is deltaTime, for example 0.02, so the ship covers 2% of the remaining
		// turn per step while pushed forward with force 3.
		transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime);
		rigidbody.AddRelativeForce(Vector3.forward * 3f);
	}

	public virtual IEnumerator AttackPlayer()
	{
		// Needs player set, which FixedUpdate ensures before starting this.
		float playerDist = Vector3.Distance(transform.position, player.transform.position);
		if (playerDist > 10f)
		{
			Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime);
			// Force 4 here, against 3 while patrolling, so the ship closes faster when attacking.
			rigidbody.AddRelativeForce(Vector3.forward * 4f);
		}
		if (playerDist < 10f)
		{
			// The heading in degrees; nudging it by 30 through SmoothStep makes the ship circle
			// faster than the cruiser's 10.
			float strafeRotation = transform.eulerAngles.y + 30f;
			// At 0.02 s, SmoothStep gives a weight of about 0.00118, so +30 turns the heading
			// roughly 0.035° per step.
			float smoothedY = Mathf.SmoothStep(transform.eulerAngles.y, strafeRotation, Time.deltaTime);
			Vector3 rotation = transform.eulerAngles;
			rotation.y = smoothedY;
			transform.eulerAngles = rotation;
			rigidbody.AddRelativeForce(Vector3.forward * 4f);
		}
		RaycastHit hit = default(RaycastHit);
		Debug.DrawRay(transform.position, transform.forward * 11f, Color.green);
		// Fires only if the first hit within 14 units is tagged Player and no reload is running.
		if (Physics.Raycast(transform.position, transform.forward, out hit, 14f) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			audio.Play();
			Instantiate(CannonBall, FrontCannonA.position + FrontCannonA.forward, FrontCannonA.rotation);
			Instantiate(CannonBall, FrontCannonB.position + FrontCannonB.forward, FrontCannonB.rotation);
			reloading = true;
			// Later-started coroutines skip firing until this clears; this run then continues to
			// the broadside checks.
			yield return new WaitForSeconds(1f);
			reloading = false;
		}
		Debug.DrawRay(transform.position, transform.right * 11f, Color.green);
		if (Physics.Raycast(transform.position, transform.right, out hit, 14f) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			audio.Play();
			// The starboard side fires SideCannon5 to 8, the port side 1 to 4, each ball one unit
			// ahead of its gun.
			Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
			Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
			Instantiate(CannonBall, SideCannon7.position + SideCannon7.forward, SideCannon7.rotation);
			Instantiate(CannonBall, SideCannon8.position + SideCannon8.forward, SideCannon8.rotation);
			reloading = true;
			yield return new WaitForSeconds(1f);
			reloading = false;
		}
		Debug.DrawRay(transform.position, -transform.right * 11f, Color.green);
		if (Physics.Raycast(transform.position, -transform.right, out hit, 14f) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			audio.Play();
			Instantiate(CannonBall, SideCannon1.position + SideCannon1.forward, SideCannon1.rotation);
			Instantiate(CannonBall, SideCannon2.position + SideCannon2.forward, SideCannon2.rotation);
			Instantiate(CannonBall, SideCannon3.position + SideCannon3.forward, SideCannon3.rotation);
			Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
			reloading = true;
			yield return new WaitForSeconds(1f);
			reloading = false;
		}
	}
}
