/*
 * Lowers the linked AztecScout's Health when a cannonball enters this hull trigger, taking 1 to 5
 * points as set by the number in the ball's name.
 */
using UnityEngine;

[System.Serializable]
public class AztecScoutHull : MonoBehaviour
{
	public AztecScout AztecScout;
	
	
	    public  void OnTriggerEnter(Collider theCollision)
	    {
	        // Names are compared exactly, so only instantiated balls, whose names end in (Clone),
	        // deal damage; anything else is ignored.
	        if (theCollision.gameObject.name == "CannonBall1(Clone)")
	        {
	            AztecScout.Health = AztecScout.Health - 1;
	        }
			
			if (theCollision.gameObject.name == "CannonBall2(Clone)")
	        {
	            AztecScout.Health = AztecScout.Health - 2;
	        }
			
			if (theCollision.gameObject.name == "CannonBall3(Clone)")
	        {
	            AztecScout.Health = AztecScout.Health - 3;
	        }
			
			if (theCollision.gameObject.name == "CannonBall4(Clone)")
	        {
	            AztecScout.Health = AztecScout.Health - 4;
	        }
			
			if (theCollision.gameObject.name == "CannonBall5(Clone)")
	        {
	            AztecScout.Health = AztecScout.Health - 5;
	        }
	    }
}
