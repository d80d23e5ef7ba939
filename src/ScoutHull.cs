/*
 * Subtracts 1 to 5 from the linked EnemyShipScout's Health when a cannonball enters this hull
 * trigger, the amount set by the number in the ball's name.
 */
using UnityEngine;

[System.Serializable]
public class ScoutHull : MonoBehaviour
{
public EnemyShipScout Scout;
	
	
	    public virtual void OnTriggerEnter(Collider theCollision)
	    {
	        // Only copies made by Instantiate, named with a (Clone) suffix, pass these exact
	        // tests; other colliders cause no change.
	        if (theCollision.gameObject.name == "CannonBall1(Clone)")
	        {
	            Scout.Health = Scout.Health - 1;
	        }
			
			if (theCollision.gameObject.name == "CannonBall2(Clone)")
	        {
	            Scout.Health = Scout.Health - 2;
	        }
			
			if (theCollision.gameObject.name == "CannonBall3(Clone)")
	        {
	            Scout.Health = Scout.Health - 3;
	        }
			
			if (theCollision.gameObject.name == "CannonBall4(Clone)")
	        {
	            Scout.Health = Scout.Health - 4;
	        }
			
			if (theCollision.gameObject.name == "CannonBall5(Clone)")
	        {
	            Scout.Health = Scout.Health - 5;
	        }
	    }
}
