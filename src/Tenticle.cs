/*
 * Runs a tentacle attack. Update keeps the tentacle facing the tagged player and caches that
 * player's ShipControl. Attack moves the tentacle to a position, then runs splash effects and the
 * animation over about 2.8 seconds. It steps a particle anchor forward along z to 1, 4 and then 7
 * before resetting it to 0. At the end, it takes 30 health from the player's ship if the ship is
 * within 15 units, and spawns an explosion there.
 */
using System.Collections;
using System;
using UnityEngine;
[Serializable]
public class Tenticle : MonoBehaviour
{
    public Transform Player;
    public ShipControl PlayerShip;
    public ParticleEmitter SurfaceSplash;
    public ParticleEmitter WaterSplash;
    public Transform PaticalPos;
    public GameObject Explosion;

    /// <summary>
    /// Attack reads Player and PlayerShip, so it depends on this lookup having found the player.
    /// </summary>
    public void Update ()
    {
        // Both references are looked up together; while no object is tagged "Player", the
        // tentacle waits.
        if (Player == null)
        {
            GameObject found = GameObject.FindWithTag("Player");
            if (found == null) return;
            Player = found.transform;
            PlayerShip = (ShipControl)found.GetComponent(typeof(ShipControl));
        }
        transform.rotation = Quaternion.LookRotation(Player.position - transform.position);
    }
    /// <summary>
    /// Waits 1 + 1 + 0.4 + 0.2 + 0.2 = 2.8 seconds from the start of emission to the damage check.
    /// </summary>
    public IEnumerator Attack (Vector3 Position)
    {
        transform.position = Position;
        SurfaceSplash.emit = true;
        yield return new WaitForSeconds(1f);
        animation.Play();
        WaterSplash.emit = true;
        yield return new WaitForSeconds(1f);
        Vector3 particlePos = PaticalPos.localPosition;
        particlePos.z = 1;
        PaticalPos.localPosition = particlePos;
        yield return new WaitForSeconds(0.4f);
        particlePos = PaticalPos.localPosition;
        particlePos.z = 4;
        PaticalPos.localPosition = particlePos;
        yield return new WaitForSeconds(0.2f);
        particlePos = PaticalPos.localPosition;
        particlePos.z = 7;
        PaticalPos.localPosition = particlePos;
        yield return new WaitForSeconds(0.2f);
        SurfaceSplash.emit = false;
        WaterSplash.emit = false;
        particlePos = PaticalPos.localPosition;
        particlePos.z = 0;
        PaticalPos.localPosition = particlePos;
        // The distance is measured from where the tentacle was placed to where the player is after
        // the whole sequence, so a ship that moved away in time takes no damage.
        float playerDist = Vector3.Distance(transform.position, Player.position);
        if (playerDist < 15)
        {
            PlayerShip.Health -= 30;
            Instantiate(Explosion, Player.position, Quaternion.identity);
        }
    }
}
