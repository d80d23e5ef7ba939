/*
 * Drives an enemy ship that patrols four waypoints and, once the player is within 30 units, closes
 * in, circles and fires cannon volleys along rays that strike the player. FixedUpdate chooses the
 * behaviour each physics step from Health and the player distance. It calls FollowWaypoints
 * directly and starts AttackPlayer or Die as coroutines. Every AttackPlayer run shares the
 * reloading flag, so one volley holds off all others for a second. The sinking flag lets only the
 * first Die run spawn the drop and destroy the ship.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnemyShipCruiser : MonoBehaviour
{
	public GameObject player;

	public Transform Waypoint1;

	public Transform Waypoint2;

	public Transform Waypoint3;

	public Transform Waypoint4;

	/// <summary>
	/// Index of the waypoint being steered to; only values 1 to 4 select a target, and reaching 4
	/// wraps back to 1.
	/// </summary>
	public int currentWaypoint;

	/// <summary>
	/// The object Die lowers and tilts; the drop spawns at this component's own transform, not at
	/// Ship.
	/// </summary>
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

	public Transform FrontCannonA;

	public Transform FrontCannonB;

	/// <summary>
	/// Shared by every running AttackPlayer coroutine: true for one second after any volley, during
	/// which no cannon fires.
	/// </summary>
	public bool reloading;

	/// <summary>
	/// Checked each physics step; at zero or below, the ship stops patrolling and attacking and
	/// starts sinking.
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
			// Searched again each step while no object tagged Player is found; without one,
			// distance stays 0 and the ship patrols.
			player = GameObject.FindWithTag("Player");
		}
		float distance = 0f;
		if (Health > 0)
		{
			if (player != null)
			{
				distance = Vector3.Distance(transform.position, player.transform.position);
			}
			// A distance of exactly 30 matches neither branch, so the ship neither moves nor fires
			// that step.
			if (distance > 30f || player == null)
			{
				FollowWaypoints();
			}
			else if (distance < 30f)
			{
				// A new AttackPlayer coroutine starts every step in range; its steering runs at
				// once, and only a volley makes it wait.
				StartCoroutine(AttackPlayer());
			}
		}
		else
		{
			// Starts another Die coroutine every step while Health is not positive, so the sinking
			// offset accumulates per step; only the first coroutine goes on to the Instantiate and
			// Destroy calls.
			StartCoroutine(Die());
		}
	}

	/// <summary>
	/// Nudges the hull down and tilts it once per call; the first call then after 1.4 s stops the
	/// wake and after a further 2.6 s spawns the drop and destroys this object.
	/// </summary>
	public virtual IEnumerator Die()
	{
		Vector3 position = this.Ship.transform.position;
		position.y -= 0.02f;
		this.Ship.transform.position = position;
		Quaternion rotation = this.Ship.transform.rotation;
		// These add to raw quaternion components, not to angles, so each nudge is small but is not
		// a set number of degrees.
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
		// The ifs are not else-linked, so reaching one waypoint lets the next block retarget in
		// the same call. For example, within 5 units of Waypoint1 the ship already turns toward
		// Waypoint2.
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
		// Inside FixedUpdate, deltaTime is the physics interval; at 0.02 s each step closes 2% of
		// the remaining angle. The forward force of 3 then pushes along whatever heading the ship
		// has.
		transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime);
		rigidbody.AddRelativeForce(Vector3.forward * 3f);
	}

	public virtual IEnumerator AttackPlayer()
	{
		// Requires player to be set; FixedUpdate starts this only after finding a player within 30
		// units.
		float playerDist = Vector3.Distance(transform.position, player.transform.position);
		if (playerDist > 10f)
		{
			// Beyond 10 units the ship turns toward the player and pushes forward; at exactly 10
			// neither movement branch runs, but the guns still check.
			Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime);
			rigidbody.AddRelativeForce(Vector3.forward * 3f);
		}
		if (playerDist < 10f)
		{
			// The heading in degrees; adding 10 and smoothing by deltaTime turns it a little
			// further round each step, which makes the ship circle.
			float strafeRotation = transform.eulerAngles.y + 10f;
			// At a 0.02 s step, SmoothStep's weight is 0.02²·(3−2·0.02) ≈ 0.00118, so the +10
			// raises the heading by about 0.012° per step.
			float smoothedY = Mathf.SmoothStep(transform.eulerAngles.y, strafeRotation, Time.deltaTime);
			Vector3 rotation = transform.eulerAngles;
			rotation.y = smoothedY;
			transform.eulerAngles = rotation;
			rigidbody.AddRelativeForce(Vector3.forward * 3f);
		}
		RaycastHit hit = default(RaycastHit);
		// The debug line, 11 units long, shows only in the editor; the raycast itself reaches 14
		// units.
		Debug.DrawRay(transform.position, transform.forward * 11f, Color.green);
		// The first collider within 14 units must be tagged Player, so anything in between blocks
		// the shot.
		if (Physics.Raycast(transform.position, transform.forward, out hit, 14f) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			audio.Play();
			// Each ball spawns one unit out along its cannon's forward axis, with the cannon's
			// rotation; nothing here gives it a velocity.
			Instantiate(CannonBall, FrontCannonA.position + FrontCannonA.forward, FrontCannonA.rotation);
			Instantiate(CannonBall, FrontCannonB.position + FrontCannonB.forward, FrontCannonB.rotation);
			reloading = true;
			// While this waits, coroutines from later steps see reloading and skip every volley.
			// Afterwards this one goes on to the side checks and can fire a broadside at once.
			yield return new WaitForSeconds(1f);
			reloading = false;
		}
		Debug.DrawRay(transform.position, transform.right * 11f, Color.green);
		if (Physics.Raycast(transform.position, transform.right, out hit, 14f) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			audio.Play();
			// The starboard ray fires SideCannon6 to 10; the port ray below fires 1 to 5.
			Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
			Instantiate(CannonBall, SideCannon7.position + SideCannon7.forward, SideCannon7.rotation);
			Instantiate(CannonBall, SideCannon8.position + SideCannon8.forward, SideCannon8.rotation);
			Instantiate(CannonBall, SideCannon9.position + SideCannon9.forward, SideCannon9.rotation);
			Instantiate(CannonBall, SideCannon10.position + SideCannon10.forward, SideCannon10.rotation);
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
			Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
			reloading = true;
			yield return new WaitForSeconds(1f);
			reloading = false;
		}
	}
}
