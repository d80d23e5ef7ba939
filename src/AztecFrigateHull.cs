/*
 * Lowers the linked AztecFrigate's Health when a cannonball enters this hull's trigger, by 1 to 5
 * to match the digit in the ball's name.
 */
using UnityEngine;

[System.Serializable]
public class AztecFrigateHull : MonoBehaviour
{
public AztecFrigate AztecFrigate;


    public  void OnTriggerEnter(Collider theCollision)
    {
        // Only exact spawned names match, since Instantiate appends (Clone) to copies; any other
        // collider causes no damage.
        if (theCollision.gameObject.name == "CannonBall1(Clone)")
        {
            AztecFrigate.Health = AztecFrigate.Health - 1;
        }
		
		if (theCollision.gameObject.name == "CannonBall2(Clone)")
        {
            AztecFrigate.Health = AztecFrigate.Health - 2;
        }
		
		if (theCollision.gameObject.name == "CannonBall3(Clone)")
        {
            AztecFrigate.Health = AztecFrigate.Health - 3;
        }
		
		if (theCollision.gameObject.name == "CannonBall4(Clone)")
        {
            AztecFrigate.Health = AztecFrigate.Health - 4;
        }
		
		if (theCollision.gameObject.name == "CannonBall5(Clone)")
        {
            AztecFrigate.Health = AztecFrigate.Health - 5;
        }
    }
}
