/*
 * Moves this camera over the x–z plane. In map mode, touch drags pan it within fixed bounds;
 * otherwise it follows the player's x and z each physics step and keeps its own height.
 */
using UnityEngine;

[System.Serializable]
public class MapCam : MonoBehaviour
{
	
	public WorldMap World;
	
	public virtual void FixedUpdate ()
	{
		if (this.World.MapMode) {
			if (Input.touchCount > 0) {
				Touch[] Touches = Input.touches;
				for (int i = 0; i < Touches.Length; i++) {
					Vector3 position = this.transform.position;
					// Each touch's movement is doubled and inverted, so the camera moves opposite
					// to the drag; x stays within −400..400 and z within −500..300.
					position.x = Mathf.Clamp(this.transform.position.x + (Touches[i].deltaPosition.x * -2), -400, 400);
					this.transform.position = position;
					position = this.transform.position;
					position.z = Mathf.Clamp(this.transform.position.z + (Touches[i].deltaPosition.y * -2), -500, 300);
					this.transform.position = position;
				}
			}
		}else {
			// Looked up again every step; while no player tagged object exists, the camera stays.
			GameObject found = GameObject.FindWithTag("Player");
			if (found == null) return;
			Transform Player = (Transform)found.GetComponent(typeof(Transform));
			Vector3 position = this.transform.position;
			position.x = Player.position.x;
			this.transform.position = position;
			position = this.transform.position;
			position.z = Player.position.z;
			this.transform.position = position;
		}
	}
}
