/*
 * Spawns cannonball rigidbodies from the ship's bow and side muzzles and takes their cost from
 * Ammo. Each volley is a coroutine that raises its own loading flag for one second, and callers
 * check that flag before starting another volley on the same side.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class Cannons : MonoBehaviour {

	public Rigidbody CannonBall;
	public Transform LeftCannon1;
	public Transform LeftCannon2;
	public Transform LeftCannon3;
	public Transform LeftCannon4;
	public Transform LeftCannon5;
	public Transform LeftCannon6;
	public Transform RightCannon1;
	public Transform RightCannon2;
	public Transform RightCannon3;
	public Transform RightCannon4;
	public Transform RightCannon5;
	public Transform RightCannon6;
	public Transform FrontCannonA;
	public Transform FrontCannonB;
	
	public bool Reloading;
	public bool Leftloading;
	public bool Rightloading;

	/// <summary>
	/// Gates the extra side guns: above 8, 10 and 12 it adds a fourth, fifth and sixth gun on each
	/// side.
	/// </summary>
	public int oz;

	public int Ammo;
	public int MaxAmmo;

	/// <summary>
	/// Two balls cost two ammo, and Reloading covers only this bow pair.
	/// </summary>
	public IEnumerator fireFront () {
		audio.Play();
		Ammo-= 2;
		// Each ball appears one unit ahead of its muzzle, along the muzzle's forward axis, with
		// the muzzle's rotation.
		Instantiate(CannonBall, FrontCannonA.position + FrontCannonA.forward, FrontCannonA.rotation);
		Instantiate(CannonBall, FrontCannonB.position + FrontCannonB.forward, FrontCannonB.rotation);
		Reloading = true;
		yield return new WaitForSeconds(1);
		Reloading = false;
	}

	public IEnumerator fireLeft () {
		audio.Play();
		Ammo-= 3;
		Leftloading = true;
		Instantiate(CannonBall, LeftCannon1.position + LeftCannon1.forward, LeftCannon1.rotation);
		Instantiate(CannonBall, LeftCannon2.position + LeftCannon2.forward, LeftCannon2.rotation);
		Instantiate(CannonBall, LeftCannon3.position + LeftCannon3.forward, LeftCannon3.rotation);
		// The three base guns cost 3 and each extra gun costs one more, so oz = 11 fires five
		// balls and takes 5 ammo.
		if(oz > 8){
			Instantiate(CannonBall, LeftCannon4.position + LeftCannon4.forward, LeftCannon4.rotation);
			Ammo--;
		}
		if(oz > 10){
			Instantiate(CannonBall, LeftCannon5.position + LeftCannon5.forward, LeftCannon5.rotation);
			Ammo--;
		}
		if(oz > 12){
			Instantiate(CannonBall, LeftCannon6.position + LeftCannon6.forward, LeftCannon6.rotation);
			Ammo--;
		}
		// The flag stays up for one second after the volley, and the left and right flags are
		// separate, so both sides can fire together.
		yield return new WaitForSeconds(1);
		Leftloading = false;
	}

	public IEnumerator fireRight () {
		audio.Play();
		Ammo-= 3;
		Rightloading = true;
		Instantiate(CannonBall, RightCannon1.position + RightCannon1.forward, RightCannon1.rotation);
		Instantiate(CannonBall, RightCannon2.position + RightCannon2.forward, RightCannon2.rotation);
		Instantiate(CannonBall, RightCannon3.position + RightCannon3.forward, RightCannon3.rotation);
		if(oz > 8){
			Instantiate(CannonBall, RightCannon4.position + RightCannon4.forward, RightCannon4.rotation);
			Ammo--;
		}
		if(oz > 10){
			Instantiate(CannonBall, RightCannon5.position + RightCannon5.forward, RightCannon5.rotation);
			Ammo--;
		}
		if(oz > 12){
			Instantiate(CannonBall, RightCannon6.position + RightCannon6.forward, RightCannon6.rotation);
			Ammo--;
		}
		yield return new WaitForSeconds(1);
		Rightloading = false;
	}
}
