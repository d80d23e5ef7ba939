using UnityEngine;

[System.Serializable()]
public class Button : MonoBehaviour {

	public bool Hit;

    public void FixedUpdate () {

			// Hit is true only in a step that sees a touch begin on this texture, and is cleared
			// otherwise, so holding does not fire again.
			if (Input.touchCount > 0)
		{
			
			for (int i = 0; i < Input.touches.Length; i++)
			{//Cycle through all touches
				if (Input.touches[i].phase == TouchPhase.Began && guiTexture.HitTest(Input.touches[i].position))
				{ //Is it a new touch on this button?
					Hit = true;
					// Stopping at the first matching touch keeps a later touch from clearing Hit.
					break;
				}
				else
				{
					Hit = false;
				}
			}
		}
		else{
			Hit = false;
		}
	}
}
