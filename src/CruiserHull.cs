/*
 * Subtracts from the linked EnemyShipCruiser's Health when a cannonball enters this hull trigger,
 * deducting 1 to 5 to match the ball's numbered name.
 */
using UnityEngine;

[System.Serializable]
public class CruiserHull : MonoBehaviour
{
public EnemyShipCruiser Cruiser;
	
	
	    public virtual void OnTriggerEnter(Collider theCollision)
	    {
	        // Exact name tests mean only Instantiate copies, which carry the (Clone) suffix, hurt
	        // the cruiser; other colliders pass harmlessly.
	        if (theCollision.gameObject.name == "CannonBall1(Clone)")
	        {
	            Cruiser.Health = Cruiser.Health - 1;
	        }
			
			if (theCollision.gameObject.name == "CannonBall2(Clone)")
	        {
	            Cruiser.Health = Cruiser.Health - 2;
	        }
			
			if (theCollision.gameObject.name == "CannonBall3(Clone)")
	        {
	            Cruiser.Health = Cruiser.Health - 3;
	        }
			
			if (theCollision.gameObject.name == "CannonBall4(Clone)")
	        {
	            Cruiser.Health = Cruiser.Health - 4;
	        }
			
			if (theCollision.gameObject.name == "CannonBall5(Clone)")
	        {
	            Cruiser.Health = Cruiser.Health - 5;
	        }
	    }
	}
