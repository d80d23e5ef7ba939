/*
 * Places this GUI element over Map.Objective each frame, turning its screen pixel position into
 * fractions of the screen width and height.
 */
using UnityEngine;

public class ObjectiveIcon : MonoBehaviour {

	public MiniMap Map;

	public void Update () {
		var screenPos = Camera.main.WorldToScreenPoint(Map.Objective);
		var X = (screenPos.x/(Screen.width));
		transform.position = new Vector3(X, transform.position.y, transform.position.z);
		var Y = (screenPos.y/(Screen.height));
		transform.position = new Vector3(transform.position.x, Y, transform.position.z);
	}
}
