/*
 * Lowers the linked VayneManOfWar's Health when a cannonball enters this hull trigger, subtracting
 * 1 to 5 according to the digit in the ball's name.
 */
using UnityEngine;

[System.Serializable]
public class VayneManofWarHull : MonoBehaviour
{
public VayneManOfWar ManOfWar;
	
	
	    public virtual void OnTriggerEnter(Collider theCollision)
	    {
	        // Names must match exactly, including the (Clone) suffix Instantiate adds, so only
	        // spawned balls deal damage and other objects are ignored.
	        if (theCollision.gameObject.name == "CannonBall1(Clone)")
	        {
	            ManOfWar.Health = ManOfWar.Health - 1;
	        }
			
			if (theCollision.gameObject.name == "CannonBall2(Clone)")
	        {
	            ManOfWar.Health = ManOfWar.Health - 2;
	        }
			
			if (theCollision.gameObject.name == "CannonBall3(Clone)")
	        {
	            ManOfWar.Health = ManOfWar.Health - 3;
	        }
			
			if (theCollision.gameObject.name == "CannonBall4(Clone)")
	        {
	            ManOfWar.Health = ManOfWar.Health - 4;
	        }
			
			if (theCollision.gameObject.name == "CannonBall5(Clone)")
	        {
	            ManOfWar.Health = ManOfWar.Health - 5;
	        }
		}
	}
