/*
 * Reduces the linked EnemyShipDestroyer's Health whenever a cannonball enters this hull trigger,
 * removing 1 to 5 points according to the digit in the ball's name.
 */
using UnityEngine;

[System.Serializable]
public class DestroyerHull : MonoBehaviour
{
public EnemyShipDestroyer Destroyer;
	
	
	    public virtual void OnTriggerEnter(Collider theCollision)
	    {
	        // Matching is on the exact instantiated name with its (Clone) suffix; a collider of
	        // any other name leaves Health unchanged.
	        if (theCollision.gameObject.name == "CannonBall1(Clone)")
	        {
	            Destroyer.Health = Destroyer.Health - 1;
	        }
			
			if (theCollision.gameObject.name == "CannonBall2(Clone)")
	        {
	            Destroyer.Health = Destroyer.Health - 2;
	        }
			
			if (theCollision.gameObject.name == "CannonBall3(Clone)")
	        {
	            Destroyer.Health = Destroyer.Health - 3;
	        }
			
			if (theCollision.gameObject.name == "CannonBall4(Clone)")
	        {
	            Destroyer.Health = Destroyer.Health - 4;
	        }
			
			if (theCollision.gameObject.name == "CannonBall5(Clone)")
	        {
	            Destroyer.Health = Destroyer.Health - 5;
	        }
		}
	}
