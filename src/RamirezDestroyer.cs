/*
 * Controls an enemy ship that attacks the tagged player or, once escape is set, sails a fixed
 * four-waypoint route and removes itself at the end. FixedUpdate picks the mode each physics step.
 * In attack mode it starts a new AttackPlayer coroutine every step while the player is within 30
 * units. Those coroutines steer and thrust at once, then fire forward or broadside volleys when a
 * ray hits the player. The shared reloading flag keeps overlapping coroutines from firing again
 * during a one-second pause. Die is a separate sinking routine that leaves a Drop object behind.
 */
using System.Collections;
using System;
using UnityEngine;
[Serializable]
public class RamirezDestroyer : MonoBehaviour
{
    public GameObject player;
    public Transform Waypoint1;
    public Transform Waypoint2;
    public Transform Waypoint3;
    public Transform Waypoint4;
    /// <summary>
    /// Route stage, 1 to 4. FollowWaypoints advances it, and any other value leaves targetRotation
    /// unassigned.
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
    /// Shared by every running AttackPlayer coroutine. While it is true, no coroutine fires.
    /// </summary>
    public bool reloading;
    public int Health;
    public GameObject Drop;
    /// <summary>
    /// When true, FixedUpdate follows the waypoints and never attacks.
    /// </summary>
    public bool escape;

    public IEnumerator Start ()
    {
        // Waits one frame before searching for the tagged player.
        yield return null;
        player = GameObject.FindWithTag("Player");
    }
    public void FixedUpdate ()
    {
        if (player == null)
        {
            player = GameObject.FindWithTag("Player");
        }
        // It stays 0 when no player is found, so the player != null test below is what stops an
        // attack.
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
            if (playerDist < 30 && player != null)
            {
                // A new coroutine starts on every physics step in range, so several run at once.
                // Each one applies its steering and thrust before it first yields.
                StartCoroutine(AttackPlayer());
            }
        }
    }
    /// <summary>
    /// Moves the hull down 0.02 and nudges two raw quaternion components once, not each frame.
    /// After five seconds it spawns Drop at this object's pose and destroys the whole object.
    /// </summary>
    public IEnumerator Die ()
    {
        Vector3 position = Ship.transform.position;
        position.y = position.y - 0.02f;
        Ship.transform.position = position;
        Quaternion rotation = Ship.transform.rotation;
        rotation.x = rotation.x + 0.001f;
        Ship.transform.rotation = rotation;
        rotation = Ship.transform.rotation;
        rotation.y = rotation.y + 0.001f;
        Ship.transform.rotation = rotation;
        yield return new WaitForSeconds(5);
        Instantiate(Drop, transform.position, transform.rotation);
        Destroy(gameObject);
    }
    public void FollowWaypoints ()
    {
        Quaternion targetRotation = new Quaternion();
        // These tests run one after another, not as else-ifs. Reaching a waypoint lets the next
        // block aim at the following one in the same step.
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
            // This waypoint's arrival radius is 2, tighter than the 5 used for the others.
            if (Vector3.Distance(transform.position, Waypoint2.position) < 2)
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
                // Reaching the last waypoint removes the ship. The rotation and force below still
                // run in this step.
                Destroy(gameObject);
            }
        }
        // In FixedUpdate, deltaTime is the fixed step. At 0.02 s, the factor 0.04 turns about 4%
        // of the way toward the target each step.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2);
        rigidbody.AddRelativeForce(Vector3.forward * 6);
    }
    public IEnumerator AttackPlayer ()
    {
        float playerDist = Vector3.Distance(transform.position, player.transform.position);
        // Farther than 10 units it turns toward the player and moves forward; at exactly 10 neither
        // branch runs.
        if (playerDist > 10)
        {
            Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime);
            rigidbody.AddRelativeForce(Vector3.forward * 4);
        }
        if (playerDist < 10)
        {
            // This adds 30 degrees to the heading, and SmoothStep with deltaTime moves only a small
            // fraction toward it.
            float strafeRotation = transform.eulerAngles.y + 30;
            // Example: at a 0.02 s step, SmoothStep's weight is 3·0.02² − 2·0.02³ ≈ 0.00118. That
            // gives about 30 × 0.00118 ≈ 0.035 degrees of turn per step.
            float smoothedY = Mathf.SmoothStep(transform.eulerAngles.y, strafeRotation, Time.deltaTime);
            Vector3 rotation = transform.eulerAngles;
            rotation.y = smoothedY;
            transform.eulerAngles = rotation;
            rigidbody.AddRelativeForce(Vector3.forward * 4);
        }
        RaycastHit hit = new RaycastHit();
        Debug.DrawRay(transform.position, transform.forward * 11, Color.green);
        // The ray reaches 14 units though the debug line is drawn 11 long. Only a collider tagged
        // Player counts, and not while reloading.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
        {
            audio.Play();
            // Each ball spawns one unit ahead of its cannon along the cannon's forward axis.
            Instantiate(CannonBall, FrontCannonA.position + FrontCannonA.forward, FrontCannonA.rotation);
            Instantiate(CannonBall, FrontCannonB.position + FrontCannonB.forward, FrontCannonB.rotation);
            reloading = true;
            yield return new WaitForSeconds(1f);
            // After this pause the same coroutine goes on to the broadside checks, so one
            // coroutine can fire more than one volley.
            reloading = false;
        }
        Debug.DrawRay(transform.position, transform.right * 11, Color.green);
        if (Physics.Raycast(transform.position, transform.right, out hit, 14) && hit.collider.gameObject.tag == "Player" && !reloading)
        {
            audio.Play();
            // The right broadside uses cannons 5–8, and the left one below uses 1–4.
            Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
            Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
            Instantiate(CannonBall, SideCannon7.position + SideCannon7.forward, SideCannon7.rotation);
            Instantiate(CannonBall, SideCannon8.position + SideCannon8.forward, SideCannon8.rotation);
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
            Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
            reloading = true;
            yield return new WaitForSeconds(1f);
            reloading = false;
        }
    }
}
