/*
 * Controls a player ship from a floating joystick and three fire buttons, which Start finds by
 * object name before FixedUpdate uses them. While Animate is set, the rigidbody is made kinematic
 * and the ship follows AnimationTarget. Otherwise the joystick steers and pushes the ship, the
 * buttons start firing coroutines, hull hits cost health, and Die runs once health drops below 1.
 * Each firing coroutine spends ammo, spawns cannonballs and holds a flag for about a second to
 * block repeat fire.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShipControlOld : MonoBehaviour
{  
	public FloatingJoystick moveJoystick;
	public Transform cameraTransform;

	//Movement
	public float speed = 5f;
	public float turningSpeed = 1f;
	
	public Button Forward;
	public Button Left;
	public Button Right;
	
	//Fire
	public Rigidbody CannonBall;
	public Transform ForwardCannonA;
	public Transform ForwardCannonB;
	public Transform SideCannon1;
	public Transform SideCannon2;
	public Transform SideCannon3;
	public Transform SideCannon4;
	public Transform SideCannon5;
	public Transform SideCannon6;
	
	public bool Reloading = false;
	public bool Leftloading = false;
	public bool Rightloading = false;
	
	//Player Data
	public int Health;  
	public HullCollision HullCollision;
	public GameObject Sinker;
	public int Ammo;
	public int Coins = 0;
	
	//Public Change Ship General
	public bool Animate = false;
	public Transform AnimationTarget;
	
	public void  Start(){
		moveJoystick = (FloatingJoystick)GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick));  
		cameraTransform = (Transform)GameObject.Find("CameraPivot").GetComponent(typeof(Transform)); 
		
		Forward = (Button)GameObject.Find("FireForward").GetComponent(typeof(Button));
		Right = (Button)GameObject.Find("FireRight").GetComponent(typeof(Button));
		Left = (Button)GameObject.Find("FireLeft").GetComponent(typeof(Button));
	}

	public void  FixedUpdate (){
		if (Animate == true){
			rigidbody.isKinematic = true;
			transform.position = AnimationTarget.position;
			transform.rotation = AnimationTarget.rotation;
		}else{
			rigidbody.isKinematic = false;
		
			// The joystick's x and y are mapped onto the camera pivot's horizontal plane and
			// flattened, so steering follows the view rather than the ship's own heading.
			Vector3 moveDirection = cameraTransform.TransformDirection(new Vector3((moveJoystick.position.x), 0.0f, moveJoystick.position.y));
			moveDirection.y = 0;
			moveDirection.Normalize();
			
			// deflection is the joystick's distance from centre. Any deflection turns the ship, but
			// thrust starts only above 0.4; with speed 5, a deflection of 0.6 pushes with force 3.
			var deflection = Vector2.Distance(new Vector2(0.0f, 0.0f), moveJoystick.position); //Joystick Position
			
			// Rotate towards the target

			if(deflection>0 && moveJoystick.enabled){
				Quaternion rotation = Quaternion.LookRotation(moveDirection);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime);
			}

			if(deflection>0.4f && moveJoystick.enabled){
				rigidbody.AddRelativeForce(Vector3.forward*deflection*speed);
			}
			
			//Fire
			if((Forward.Hit) & !Reloading & Ammo>1){
				StartCoroutine(fireForward());
			}	
				
			if (Left.Hit & !Leftloading & Ammo>5){
				StartCoroutine(fireLeft());
			}	
				
			if (Right.Hit & !Rightloading & Ammo>5){
				StartCoroutine(fireRight());
			}
			
			//Check if Player Alive
			if(HullCollision.hit==true){
				Health-=1;
				HullCollision.hit=false;
			}
			
			if (Health<1){Die();}
		}
	}

	public void  Die (){
		Instantiate(Sinker, transform.position, transform.rotation);
		// An object named "PlayerSave" must exist to receive Load; Destroy then removes this ship.
		GameObject.Find("PlayerSave").SendMessage("Load");
		Destroy(gameObject);
	}

	public IEnumerator  fireForward (){
		audio.Play();
		Ammo-=2;
		// Each ball starts one unit ahead of its muzzle, along the muzzle's facing.
		Instantiate(CannonBall, ForwardCannonA.position+ForwardCannonA.forward, ForwardCannonA.rotation);
		Instantiate(CannonBall, ForwardCannonB.position+ForwardCannonB.forward, ForwardCannonB.rotation);
		Reloading = true;
		yield return new WaitForSeconds(1);
		Reloading = false;
	}

	public IEnumerator  fireRight (){
		audio.Play();
		Ammo-=3;
		// The flag is set before the first yield, so FixedUpdate cannot start a second broadside
		// while the staggered 0.01 s shots and the 1 s reload run.
		Rightloading = true;
		Instantiate(CannonBall, SideCannon5.position+SideCannon5.forward, SideCannon5.rotation);
		yield return new WaitForSeconds(.01f);
		Instantiate(CannonBall, SideCannon4.position+SideCannon4.forward, SideCannon4.rotation);
		yield return new WaitForSeconds(.01f);
		Instantiate(CannonBall, SideCannon6.position+SideCannon6.forward, SideCannon6.rotation);
		yield return new WaitForSeconds(1);
		Rightloading = false;
	}

	public IEnumerator  fireLeft (){
		audio.Play();
		Ammo-=3;
		Leftloading = true;
		Instantiate(CannonBall, SideCannon1.position+SideCannon1.forward, SideCannon1.rotation);
		yield return new WaitForSeconds(.01f);
		Instantiate(CannonBall, SideCannon3.position+SideCannon3.forward, SideCannon3.rotation);
		yield return new WaitForSeconds(.01f);
		Instantiate(CannonBall, SideCannon2.position+SideCannon2.forward, SideCannon2.rotation);
		yield return new WaitForSeconds(1);
		Leftloading = false;
	}

	public void  OnTriggerEnter ( Collider theCollision  ){
		// Pickups are matched by the name Instantiate gives a copy, the prefab name plus
		// "(Clone)". None of these totals is capped here.
		if(theCollision.gameObject.name == "Health(Clone)"){
			Health+=5;
		}
		
		if(theCollision.gameObject.name == "Ammo(Clone)"){
			Ammo+=10;
		}
		
		if(theCollision.gameObject.name == "Coins(Clone)"){
			Coins+=10;
		}
		
		if(theCollision.gameObject.name == "Chest(Clone)"){
			Coins+=100;
		}
	}
}
