/*
 * Lowers the player ship's ShipControl Health when a cannonball enters this hull trigger, by 1 to
 * 5 as given by the ball's numbered name.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHull : MonoBehaviour
{
public ShipControl Hull;
	
	
	    public  void OnTriggerEnter(Collider theCollision)
	    {
	        // Only instantiated balls, whose names end in (Clone), match these exact comparisons;
	        // other colliders leave Health alone.
	        if (theCollision.gameObject.name == "CannonBall1(Clone)")
	        {
	            Hull.Health = Hull.Health - 1;
	        }
			
			if (theCollision.gameObject.name == "CannonBall2(Clone)")
	        {
	            Hull.Health = Hull.Health - 2;
	        }
			
			if (theCollision.gameObject.name == "CannonBall3(Clone)")
	        {
	            Hull.Health = Hull.Health - 3;
	        }
			
			if (theCollision.gameObject.name == "CannonBall4(Clone)")
	        {
	            Hull.Health = Hull.Health - 4;
	        }
			
			if (theCollision.gameObject.name == "CannonBall5(Clone)")
	        {
	            Hull.Health = Hull.Health - 5;
	        }
	    }
}
