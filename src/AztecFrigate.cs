/*
 * Moves an enemy ship each physics step: it patrols four waypoints while no "Player"-tagged object
 * is found or it is over 30 units away, attacks inside 30 units, and sinks once Health is 0 or
 * below. FixedUpdate is the sole entry point and looks the player up by tag until one exists.
 * AttackPlayer and Die are started as fresh coroutines on each step their mode applies, so the
 * reloading and sinking flags are what space the volleys and keep the sinking from finishing more
 * than once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AztecFrigate : MonoBehaviour
{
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
	/// <summary>
	/// Shared by every running AttackPlayer coroutine; it is true for the second after a volley and
	/// blocks both sides.
	/// </summary>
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
			// With no player, distance stays 0, so the null test picks patrol; at exactly 30 units
			// neither branch runs.
			if (distance > 30 || player == null)
			{
				FollowWaypoints();
			}
			else if (distance < 30)
			{
				// Each new coroutine runs up to its first yield during this call, so steering and
				// thrust happen once per step.
				StartCoroutine(AttackPlayer());
			}
		}
		else
		{
			// Die also restarts every step while Health is 0 or less, so the sink offsets add up
			// each step, and only the first started coroutine reaches Drop and Destroy.
			StartCoroutine(Die());
		}
	}
	
	/// <summary>
	/// Each call lowers Ship by 0.02 and adds 0.004 to the raw x and y quaternion components, not
	/// to angles; at 50 steps per second the 4 s before Destroy sink it about 4 units.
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
		// The wake stops 1.4 s in; Drop is placed at this object's transform rather than Ship's,
		// and the object is destroyed at 4 s.
		yield return new WaitForSeconds(1.4f);
		Wake.emit = false;
		yield return new WaitForSeconds(2.6f);
		Instantiate(Drop, gameObject.transform.position, gameObject.transform.rotation);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Arrival means within 5 units. The blocks run in order, so arriving at waypoints 1 to 3
	/// retargets in the same call, while the wrap from 4 to 1 takes effect next step.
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
		// Time.deltaTime is the fixed step here, so at 0.02 s each step covers 2% of the remaining
		// turn; the push of 2 is along the ship's own forward axis.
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
			// This shifts the heading in degrees of yaw.
			float strafeRotation = gameObject.transform.eulerAngles.y + 20;
			// With t = 0.02, SmoothStep gives 3(0.02)² − 2(0.02)³ ≈ 0.00118, so each step adds
			// about 20 × 0.00118 ≈ 0.024° of yaw.
			float smoothedY = Mathf.SmoothStep(gameObject.transform.eulerAngles.y, strafeRotation, Time.deltaTime);
			Vector3 rotation = gameObject.transform.eulerAngles;
			rotation.y = smoothedY;
			gameObject.transform.eulerAngles = rotation;
			gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 2);
		}
		RaycastHit hit = default(RaycastHit);
		Debug.DrawRay(gameObject.transform.position, gameObject.transform.right * 11, Color.green);
		// The cast reaches 14 units though the debug ray shows 11; only the first collider counts,
		// so anything in between blocks the volley. Right-side hits fire cannons 5 to 8.
		if (Physics.Raycast(gameObject.transform.position, gameObject.transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			Debug.Log("Done");
			gameObject.GetComponent<AudioSource>().Play();
			Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
			Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
			Instantiate(CannonBall, SideCannon7.position + SideCannon7.forward, SideCannon7.rotation);
			Instantiate(CannonBall, SideCannon8.position + SideCannon8.forward, SideCannon8.rotation);
			reloading = true;
			// After the wait the coroutine resumes and runs the left-side check from the ship's
			// position at that moment.
			yield return new WaitForSeconds(1);
			reloading = false;
		}
		Debug.DrawRay(gameObject.transform.position, -gameObject.transform.right * 11, Color.green);
		if (Physics.Raycast(gameObject.transform.position, -gameObject.transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
		{
			gameObject.GetComponent<AudioSource>().Play();
			Instantiate(CannonBall, SideCannon1.position + SideCannon1.forward, SideCannon1.rotation);
			Instantiate(CannonBall, SideCannon2.position + SideCannon2.forward, SideCannon2.rotation);
			Instantiate(CannonBall, SideCannon3.position + SideCannon3.forward, SideCannon3.rotation);
			Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
			reloading = true;
			yield return new WaitForSeconds(1);
			reloading = false;
		}
	}
}
