/*
 * Turns joystick and button input into ship movement and cannon fire, and tracks health, ammo and
 * coins. Start finds the controls by scene name, and FixedUpdate reads them every physics step
 * unless Animate holds the ship at AnimationTarget. Firing runs in coroutines that deduct ammo up
 * front and keep a per-side flag set until a one-second reload ends. Hull hits cost health,
 * trigger pickups add to the counters, and Die replaces the ship with a sinking prefab.
 */
using UnityEngine;
using System;
using System.Collections;


public class PlayerDestroyer : MonoBehaviour
{

	public FloatingJoystick moveJoystick;

	public Transform cameraTransform;
	public float speed = 5; //отвечает за перемещение.
	public float turningSpeed = 1;
	//Buttons
	public Button Forward;
	public Button Left;
	public Button Right;
	//Ball
	public Rigidbody CannonBall;

	//Cannons
	public Transform ForwardCannonA;
	public Transform ForwardCannonB;
	public Transform SideCannon1;
	public Transform SideCannon2;
	public Transform SideCannon3;
	public Transform SideCannon4;
	public Transform SideCannon5;
	public Transform SideCannon6;

	//Is reloading?
	public bool Reloading;
	public bool Leftloading;
	public bool Rightloading;

	//Health
	public int	Health;

	//Hull stuff
	public HullCollision HullCollision;
	public GameObject Sinker; // The sinking ship (prefab)

	//Fire Stuff
	public int Ammo;
	//wallet
	public int Coins;

	//Intro
	public bool Animate;
	public Transform AnimationTarget; // we will move to this position/rotation if we are animating

	
	/// <summary>
	/// Needs scene objects named Joystick, CameraPivot, FireForward, FireRight and FireLeft. A
	/// found object without the component leaves its field null through the as cast.
	/// </summary>
	void Start()
	{
		
		
		//Joystick
		moveJoystick = GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick)) as FloatingJoystick;
		//Camera 
		cameraTransform = GameObject.Find("CameraPivot").GetComponent(typeof(Transform)) as Transform;
		//Buttons
		Forward = GameObject.Find("FireForward").GetComponent(typeof(Button))as Button;
		Right = GameObject.Find("FireRight").GetComponent(typeof(Button))as Button;
		Left = GameObject.Find("FireLeft").GetComponent(typeof(Button))as Button;
		
		
	}
	
	void FixedUpdate()
	{


		if (Animate)
		{
			//  Adjust the position and rotation and don't do any physics.
			//  Lets just stay put for a bit so we can admire the island the player has just condemned.
			rigidbody.isKinematic = true;
			transform.position = AnimationTarget.position;
			transform.rotation = AnimationTarget.rotation;
		}
		else
		{

			rigidbody.isKinematic = false;
			//Camera
			Vector3 _Forward = cameraTransform.TransformDirection(new Vector3(moveJoystick.position.x, 0.0f, moveJoystick.position.y) );
			_Forward.y = 0;
			_Forward = _Forward.normalized;


			float magnitude = Vector2.Distance(new Vector2(0, 0), moveJoystick.position);

			////Handle Rotation of Char
			Quaternion targetRotation;

			if (magnitude <= 0)
			{
				
			}
			else
			{			
				if (moveJoystick.enabled)
				{
					targetRotation = Quaternion.LookRotation(_Forward);
					// Slerp moves a fraction equal to the step time toward the target on each
					// call, so the turn eases off as the bow nears the stick heading instead of
					// turning at a fixed rate.
					transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime);
				}
			}
			////Movement
			 

			if (magnitude <= 0.4f)
			{
					
				
			}
			else
			{
				if (moveJoystick.enabled)
				{
						
					// Force is applied in local space, so the ship always pushes along its bow
					// while the Slerp above swings it round. A stick length of 0.8 gives 0.8 × 5 =
					// 4, and anything at or under 0.4 gives none.
					rigidbody.AddRelativeForce(Vector3.forward * magnitude * speed);

				}
			}
			
        
			/////Fire Cannons
			if (Forward.Hit && (!Reloading) && Ammo>1)
				{
					// StartCoroutine runs each coroutine up to its first yield at once, so the
					// side's flag is already set before the next check. Forward and broadside
					// volleys use separate flags and can overlap.
					StartCoroutine(fireForward());
				}
			
			if (Left.Hit && (!Leftloading) && Ammo>5)
				{
					StartCoroutine(fireLeft());
				
				}
			if (Right.Hit && (!Rightloading) && Ammo>5)
				{
					StartCoroutine(fireRight());
				}
			
			if (HullCollision.hit == true)
			{
				Health = Health - 1;
				HullCollision.hit = false;
			}
			if (Health < 1)
			{
				Die();
			}			
		}
		
	}




	 /// <summary>
	 /// The sinking prefab is spawned first so it takes the ship's current pose. The load request
	 /// goes to an object named PlayerSave, and the call throws if no such object exists.
	 /// </summary>
	 public void Die()
	{
		// instantiate the sinking ship on top of us at the same position we are in the world
		Instantiate(Sinker, transform.position, transform.rotation); // clones are not our children

		// send player back to save point
		GameObject.Find("PlayerSave").SendMessage("Load");
	
		// destroy player
		Destroy(this.gameObject);
		
		
	}

 	IEnumerator fireForward()
	{
		Ammo = Ammo -2;
		audio.Play();
		Instantiate(CannonBall, ForwardCannonA.position + ForwardCannonA.forward, ForwardCannonA.rotation);
		Instantiate(CannonBall, ForwardCannonB.position + ForwardCannonB.forward, ForwardCannonB.rotation);
		Reloading = true;
		
		yield return new WaitForSeconds(1);
		Reloading = false;
	}
	
	IEnumerator fireRight()
	{
			Ammo = Ammo -3;
		
			audio.Play();
			Rightloading = true;
			
			Instantiate(CannonBall, SideCannon5.position + SideCannon5.forward, SideCannon5.rotation);
			yield return new WaitForSeconds(0.01f);
			Instantiate(CannonBall, SideCannon4.position + SideCannon4.forward, SideCannon4.rotation);
			yield return new WaitForSeconds(0.01f);
			Instantiate(CannonBall, SideCannon6.position + SideCannon6.forward, SideCannon6.rotation);
			
			yield return new WaitForSeconds(1);
			Rightloading = false;
	}
	
	IEnumerator fireLeft()
	{
			Ammo = Ammo -3;
		
			audio.Play();
			Leftloading = true;
			Instantiate(CannonBall, SideCannon1.position + SideCannon1.forward, SideCannon1.rotation);	
			yield return new WaitForSeconds(0.01f);
			Instantiate(CannonBall, SideCannon3.position + SideCannon3.forward, SideCannon3.rotation);				
			yield return new WaitForSeconds(0.01f);
			Instantiate(CannonBall, SideCannon2.position + SideCannon2.forward, SideCannon2.rotation);
			
			yield return new WaitForSeconds(1);
			Leftloading = false;
	}
	
    
    /// <summary>
    /// Pickups match by exact name including the (Clone) suffix Unity gives instantiated copies, so
    /// an object with its plain scene name adds nothing. The touched object is not removed here.
    /// </summary>
    void OnTriggerEnter(Collider theCollision) {
        if (theCollision.gameObject.name == "Health(Clone)")
        {
	        Health = Health + 5;
        }
        if (theCollision.gameObject.name == "Ammo(Clone)")
        {
	        Ammo = Ammo + 10;
        }
        if (theCollision.gameObject.name == "Coins(Clone)")
        {
	        Coins = Coins + 10;
        }
		
        if (theCollision.gameObject.name == "Chest(Clone)")
        {
	        Coins = Coins + 100;
        }
    }
}
