using UnityEngine;

[System.Serializable]
public class MapCam : MonoBehaviour
{
	
	public WorldMap World;
	
	/// <summary>
	/// In map mode touches pan the camera; otherwise it follows the player on x and z.
	/// </summary>
	public virtual void FixedUpdate ()
	{
		Transform Player;
		float x;
		float p;
		Vector3 position;
		if (this.World.MapMode) {
			Touch[] Touches;
			int i;
			int count;
			float m;
			if (Input.touchCount > 0) {
				i = 0;
				Touches = Input.touches;
				for (count = Touches.Length; i < count; i++) {
					// Drag is inverted and scaled by 2, so the map moves with the finger. x stays
					// within -400 to 400 and z within -500 to 300.
					m = Mathf.Clamp(this.transform.position.x + (Touches[i].deltaPosition.x * -2), -400, 400);
					position = this.transform.position;
					position.x = m;
					this.transform.position = position;
					m = Mathf.Clamp(this.transform.position.z + (Touches[i].deltaPosition.y * -2), -500, 300);
					position = this.transform.position;
					position.z = m;
					this.transform.position = position;
				}
			}
		}else {
			// Looked up again every step; while no player tagged object exists, the camera stays.
			GameObject found = GameObject.FindWithTag("Player");
			if (found == null) return;
			Player = (Transform)found.GetComponent(typeof(Transform));
			x = Player.position.x;
			position = this.transform.position;
			position.x = x;
			this.transform.position = position;
			p = Player.position.z;
			position = this.transform.position;
			position.z = p;
			this.transform.position = position;
		}
	}
}
