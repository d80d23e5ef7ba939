/*
 * Pins a GUI icon over Map.Challenge's screen position and shows it only while Map.ChallengeActive
 * is true.
 */
using UnityEngine;


[System.Serializable]
public class ChallengeIcon : MonoBehaviour
{
	public MiniMap Map;
	
	public virtual void Update ()
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(Map.Challenge);
		
		Vector3 iconPos = transform.position;
		// GUITexture positions use 0 to 1 screen fractions, hence the divides.
		iconPos.x = pos.x / Screen.width;
		iconPos.y = pos.y / Screen.height;
		transform.position = iconPos;
		
		if(Map.ChallengeActive)
		{
			guiTexture.enabled = true;
		}else{
			guiTexture.enabled = false;
		}
	}
}
