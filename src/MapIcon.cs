/*
 * Keeps this GUI element over Target by dividing its screen pixel position by the screen size;
 * e.g. x 480 on a 960-wide screen gives 0.5.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MapIcon : MonoBehaviour {

	public Transform Target;

	public void Update () {
		if(Target != null){
			var screenPos = Camera.main.WorldToScreenPoint(Target.position);
			var X = (screenPos.x/(Screen.width));
			transform.position = new Vector3(X, transform.position.y, transform.position.z);
			var Y = (screenPos.y/(Screen.height));
			transform.position = new Vector3(transform.position.x, Y, transform.position.z);
		}
	}
}
