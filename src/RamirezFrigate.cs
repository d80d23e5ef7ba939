/*
 * Controls an enemy frigate with the same two modes as the destroyer. In attack mode, a new
 * AttackPlayer coroutine starts each physics step while the player is within 60 units. In escape
 * mode, the frigate follows waypoints 1 to 4 and destroys itself at the last one. The shared
 * reloading flag stops overlapping coroutines from firing during a one-second pause. Compared with
 * the destroyer, it steers and thrusts more gently and fires three-gun broadsides. It has no
 * sinking routine.
 */
using System.Collections;
using System;
using UnityEngine;
[Serializable]
public class RamirezFrigate : MonoBehaviour
{
    public GameObject player;
    public Transform Waypoint1;
    public Transform Waypoint2;
    public Transform Waypoint3;
    public Transform Waypoint4;
    /// <summary>
    /// Route stage 1 to 4. Any other value leaves targetRotation unassigned in FollowWaypoints.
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
    public Transform FrontCannonA;
    public Transform FrontCannonB;
    /// <summary>
    /// Shared by all running AttackPlayer coroutines, and true during the one-second pause after a
    /// volley.
    /// </summary>
    public bool reloading;
    public int Health;
    public GameObject Drop;
    public bool escape;

    public IEnumerator Start ()
    {
        // Waits one frame before the first search for the tagged player.
        yield return null;
        player = GameObject.FindWithTag("Player");
    }
    public void FixedUpdate ()
    {
        if (player == null)
        {
            player = GameObject.FindWithTag("Player");
        }
        float playerDist = 0;
        if (player != null)
        {
             playerDist = Vector3.Distance(transform.position, player.transform.position);
        }
        if (escape)
        {
            FollowWaypoints();
        }
        else
        {
            // playerDist is 0 when no player exists, so the null test is what prevents an attack
            // here.
            if (playerDist < 60 && player != null)
            {
                // A new coroutine starts on every step in range. Its steering runs at once, and
                // only the firing part waits.
                StartCoroutine(AttackPlayer());
            }
        }
    }
    public void FollowWaypoints ()
    {
        Quaternion targetRotation = new Quaternion();
        // Separate ifs, so arriving at one waypoint lets the next block retarget in the same step.
        // Each arrival radius is 5.
        if (currentWaypoint == 1)
        {
            targetRotation = Quaternion.LookRotation(Waypoint1.position - transform.position);
            if (Vector3.Distance(transform.position, Waypoint1.position) < 5)
            {
                currentWaypoint = 2;
            }
        }
        if (currentWaypoint == 2)
        {
            targetRotation = Quaternion.LookRotation(Waypoint2.position - transform.position);
            if (Vector3.Distance(transform.position, Waypoint2.position) < 5)
            {
                currentWaypoint = 3;
            }
        }
        if (currentWaypoint == 3)
        {
            targetRotation = Quaternion.LookRotation(Waypoint3.position - transform.position);
            if (Vector3.Distance(transform.position, Waypoint3.position) < 5)
            {
                currentWaypoint = 4;
            }
        }
        if (currentWaypoint == 4)
        {
            targetRotation = Quaternion.LookRotation(Waypoint4.position - transform.position);
            if (Vector3.Distance(transform.position, Waypoint4.position) < 5)
            {
                // Reaching the final waypoint removes the frigate. The turn and thrust below still
                // apply in this step.
                Destroy(gameObject);
            }
        }
        // The factor is deltaTime alone, so at a 0.02 s step the turn is 2% per step, half the
        // destroyer's rate.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime);
        rigidbody.AddRelativeForce(Vector3.forward * 5);
    }
    public IEnumerator AttackPlayer ()
    {
        float playerDist = Vector3.Distance(transform.position, player.transform.position);
        // Beyond 10 units it turns toward the player with a thrust of 3; at exactly 10 neither
        // branch runs.
        if (playerDist > 10)
        {
            Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime);
            rigidbody.AddRelativeForce(Vector3.forward * 3);
        }
        if (playerDist < 10)
        {
            // Turns the heading toward 20 degrees further round, a small part of it each step.
            float strafeRotation = transform.eulerAngles.y + 20;
            // At a 0.02 s step, SmoothStep gives a weight of about 0.00118, so the heading moves
            // about 0.024 degrees toward +20 per step.
            float smoothedY = Mathf.SmoothStep(transform.eulerAngles.y, strafeRotation, Time.deltaTime);
            Vector3 rotation = transform.eulerAngles;
            rotation.y = smoothedY;
            transform.eulerAngles = rotation;
            rigidbody.AddRelativeForce(Vector3.forward * 3);
        }
        RaycastHit hit = new RaycastHit();
        Debug.DrawRay(transform.position, transform.forward * 11, Color.green);
        // The ray reaches 14 units though the drawn line is 11 long. It fires only at a collider
        // tagged Player, and only while not reloading.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
        {
            audio.Play();
            Instantiate(CannonBall, FrontCannonA.position + FrontCannonA.forward, FrontCannonA.rotation);
            Instantiate(CannonBall, FrontCannonB.position + FrontCannonB.forward, FrontCannonB.rotation);
            reloading = true;
            yield return new WaitForSeconds(1f);
            // After the pause this coroutine goes on to test both broadsides, so it may fire
            // again.
            reloading = false;
        }
        Debug.DrawRay(transform.position, transform.right * 11, Color.green);
        if (Physics.Raycast(transform.position, transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
        {
            audio.Play();
            // The right broadside fires cannons 5, 4 and 6, and the left below fires 1, 2 and 3.
            // Each ball starts one unit ahead of its cannon.
            Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
            Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
            Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
            reloading = true;
            yield return new WaitForSeconds(1f);
            reloading = false;
        }
        Debug.DrawRay(transform.position, -transform.right * 11, Color.green);
        if (Physics.Raycast(transform.position, -transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
        {
            audio.Play();
            Instantiate(CannonBall, SideCannon1.position + SideCannon1.forward, SideCannon1.rotation);
            Instantiate(CannonBall, SideCannon2.position + SideCannon2.forward, SideCannon2.rotation);
            Instantiate(CannonBall, SideCannon3.position + SideCannon3.forward, SideCannon3.rotation);
            reloading = true;
            yield return new WaitForSeconds(1f);
            reloading = false;
        }
    }
}
