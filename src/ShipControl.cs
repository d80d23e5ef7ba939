/*
 * Drives the player ship. Each fixed step it either pins the body to an animation target, or
 * steers and pushes it from a camera-relative joystick, fires volleys on button taps and starts a
 * sinking death once Health drops below 1. Start looks scene objects up by name, so those objects
 * must exist by then. Trigger pickups raise health, ammo or the shop's coins and post a ticker
 * message.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class ShipControl : MonoBehaviour
{
	    public FloatingJoystick moveJoystick;
		public Transform cameraTransform;
		public Button Forward;
		public Button Left;
		public Button Right;
		public Transform AnimationTarget;
		public Ticker MsgTicker;
		public bool Animate;
		public Cannons Cannons;
		public float speed = 5;
		public float turningSpeed = 1;
		public int Health;
		public Shop Store;
		public int MaxHealth;
		public int MaxAmmo;

		public bool Dying;

		public void Start ()
		{
			//Get the joystick script
			moveJoystick = (FloatingJoystick)GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick));


			//We'll be using the camera later so get it here!
			cameraTransform = (Transform)GameObject.Find("CameraPivot").GetComponent(typeof(Transform));

			Forward = (Button)GameObject.Find("FireForward").GetComponent(typeof(Button));
			Right = (Button)GameObject.Find("FireRight").GetComponent(typeof(Button));
			Left = (Button)GameObject.Find("FireLeft").GetComponent(typeof(Button));

			Store = (Shop)GameObject.Find("Shop").GetComponent(typeof(Shop));

			MsgTicker = (Ticker)GameObject.Find("Ticker").GetComponent(typeof(Ticker));


		}

    	public void FixedUpdate () {
			if(Animate){
				// The body is kinematic while animated, so physics forces don't fight the direct
				// copy of position and rotation.
				rigidbody.isKinematic = true;
				transform.position = AnimationTarget.position;
				transform.rotation = AnimationTarget.rotation;
			}
			else{
				rigidbody.isKinematic = false;
				//This Calulated movment using the camera
				Vector3 forward = cameraTransform.TransformDirection(new Vector3(this.moveJoystick.position.x, 0, this.moveJoystick.position.y));

					//Don't go up
					forward.y = 0;

					//Minimize the vector (normalize) for rotation!
					forward.Normalize();


				//Finally rotate!     
				float dist = Vector2.Distance(new Vector2(0,0), this.moveJoystick.position);
				// Any joystick deflection turns the ship, and using Time.deltaTime as the blend
				// turns it a small fraction of the remaining angle each step.
				if (dist > 0 && this.moveJoystick.enabled)
				{
					Quaternion targetRotation = Quaternion.LookRotation(forward);
					transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime);
				}

				// Thrust comes only past a 0.4 dead zone and scales with deflection, so a push of
				// 0.8 gives 0.8 × speed of forward force.
				if (dist > 0.4f && this.moveJoystick.enabled)
				{
					//Then move!~
				 this.rigidbody.AddRelativeForce(Vector3.forward * dist * speed);
				}


				// Each volley needs only positive Ammo and that side's loading flag clear, and
				// Cannons runs the coroutine itself.
				if(Forward.Hit){
					if(!Cannons.Reloading && Cannons.Ammo > 0)
						Cannons.StartCoroutine(Cannons.fireFront());
				}
				if(Left.Hit){
					if(!Cannons.Leftloading && Cannons.Ammo > 0)
						Cannons.StartCoroutine(Cannons.fireLeft());
				}
				if(Right.Hit){
					if(!Cannons.Rightloading && Cannons.Ammo > 0)
						Cannons.StartCoroutine(Cannons.fireRight());
				}
				if(Health < 1 && !Dying){
					StartCoroutine(Die());

					// Dying keeps the death coroutine from starting again on later steps.
					Dying = true;
				}
			}
	    }

	public IEnumerator Die(){
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		collider.enabled = false;
		moveJoystick.Disable();
		// The ship sinks 0.02 units per fixed step, so from y = 0 it takes 150 steps to pass -3,
		// while two rotation components are nudged each step.
		while(transform.position.y > -3){
			Vector3 sinkPosition = transform.position;
			sinkPosition.y = transform.position.y - 0.02f;
			transform.position = sinkPosition;
			Quaternion tilt = transform.rotation;
			tilt.x = transform.rotation.x + 0.001f;
			transform.rotation = tilt;
			tilt = transform.rotation;
			tilt.y = transform.rotation.y + 0.001f;
			transform.rotation = tilt;
			yield return new WaitForFixedUpdate();
		}
		// Once the ship has sunk, this asks the PlayerSave object to reload, re-enables the
		// joystick and removes this ship.
		GameObject.Find("PlayerSave").SendMessage("Load");
		moveJoystick.enabled = true;
		Destroy(this.gameObject);
	}

	public void OnTriggerEnter(Collider theCollision){
		if(theCollision.gameObject.name == "Health"){
			Health+= 10;
			// Health is clamped to MaxHealth: 95 + 10 gives 105, which is stored as 100 when
			// MaxHealth is 100.
			if(Health > MaxHealth){
				Health = MaxHealth;
			}
			MsgTicker.StartCoroutine(MsgTicker.Message("+ 10 Health", Color.red));
		}
		if(theCollision.gameObject.name == "Ammo"){
			Cannons.Ammo+= 10;
			// Ammo is clamped against this component's MaxAmmo, not the one on Cannons.
			if(Cannons.Ammo > MaxAmmo){
				Cannons.Ammo = MaxAmmo;
			}
			MsgTicker.StartCoroutine(MsgTicker.Message("+ 10 Cannon Balls", Color.white));

		}
		if(theCollision.gameObject.name == "Chest"){
			// Coins are added with no upper limit.
			Store.Coins += 100;
			MsgTicker.StartCoroutine(MsgTicker.Message("+ 100 Gold", Color.yellow));

		}
	}
}
