/*
 * Drives a sea creature that turns to face the Player-tagged object each frame while Alive, and
 * plays its surface, roar, dive and death sequences through coroutines and Die. Roar and Dive move
 * the sphere collider's center between y 0 and y -5. The Diving flag, set by Dive or Die, stops a
 * pending Roar from playing its roar clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class Kraken : MonoBehaviour
{
    public Transform Player;
    public SphereCollider Col;
    public ParticleEmitter SurfaceSplash1;
    public ParticleEmitter SurfaceSplash2;
    public ParticleEmitter SurfaceSplash3;
    public Animation KrakenCam;
    public Animation CameraShake;
    public bool Alive = true;
    public bool Diving = false;
    public virtual void Start()
    {
        // Replaces any Inspector value with the Animation on the object named Camera.
        CameraShake = (Animation)GameObject.Find("Camera").GetComponent(typeof(Animation));
    }
    public virtual void Update()
    {
        if (Player == null)
        {
            // Looked up lazily each frame until found; while no object is tagged Player, the body
            // waits.
            GameObject found = GameObject.FindWithTag("Player");
            if (found == null) return;
            Player = found.transform;
        }
        if (Alive)
        {
            // The direction includes the height difference, so the body pitches as well as turns.
            gameObject.transform.rotation = Quaternion.LookRotation(Player.position - gameObject.transform.position);
        }
    }
    public virtual IEnumerator Encounter()
    {
        SurfaceSplash1.emit = true;
        SurfaceSplash2.emit = true;
        SurfaceSplash3.emit = true;
        yield return new WaitForSeconds(2);
        animation.Play("Surface");
        KrakenCam.Play();
        yield return new WaitForSeconds(animation["Surface"].length);
        animation.Play("Roar");
        CameraShake.Play();
        // The shake runs for three lengths of the roar clip, so a 2 s clip gives 6 s before the
        // dive.
        yield return new WaitForSeconds(animation["Roar"].length * 3);
        CameraShake.Stop();
        animation.Play("Dive");
        SurfaceSplash1.emit = false;
        SurfaceSplash2.emit = false;
        SurfaceSplash3.emit = false;
    }
    public virtual IEnumerator Roar()
    {
        SurfaceSplash1.emit = true;
        SurfaceSplash2.emit = true;
        SurfaceSplash3.emit = true;
        yield return new WaitForSeconds(4);
        {
            // Vector3 is a struct, so the center is copied, edited and assigned back; the collider
            // rises only after the 4 s splash delay.
            Vector3 center = Col.center;
            center.y = 0;
            Col.center = center;
        }
        animation.Play("Surface");
        yield return new WaitForSeconds(animation["Surface"].length);
        // A Dive or Die started during the surface wait skips the roar.
        if (!Diving)
        {
            animation.Play("Roar");
        }
    }
    public virtual IEnumerator Dive()
    {
        Diving = true;
        animation.Play("Dive");
        SurfaceSplash1.emit = false;
        SurfaceSplash2.emit = false;
        SurfaceSplash3.emit = false;
        {
            Vector3 center = Col.center;
            // The collider sinks at once as the dive clip starts.
            center.y = -5;
            Col.center = center;
        }
        yield return new WaitForSeconds(animation["Dive"].length);
        // A Kraken that died meanwhile stays Diving, so a pending Roar does not play.
        if (Alive) Diving = false;
    }
    public virtual void Die()
    {
        Alive = false;
        // Setting Diving here stops any pending Roar from playing over the death clip.
        Diving = true;
        animation.Play("Die");
        SurfaceSplash1.emit = false;
        SurfaceSplash2.emit = false;
        SurfaceSplash3.emit = false;
    }
}
