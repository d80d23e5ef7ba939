using UnityEngine;
using System.Collections;

[System.Serializable]
public class WorldMap : MonoBehaviour
{
	
	
	public LayerMask WorldLayers;
	public LayerMask MapLayers;
	public ShipCamera Cam;
	public Transform CamTarget;
	public bool MapMode;
	public Button MapButton;
	public Animation Gui;
	
	public virtual void Update ()
	{
		// Both checks read Hit in the same frame; ToMap clears it first, so the second branch does
		// not also fire.
		if (MapButton.Hit && (!MapMode)) {
			ToMap();
		}
		if (MapButton.Hit && MapMode) {
			StartCoroutine(ToWorld());
		}
	}
	
	public virtual void ToMap ()
	{
		MapButton.Hit = false;
		Cam.target = CamTarget;
		Camera.main.cullingMask = MapLayers; 	
		MapMode = true;
		this.Gui.Play("GuiFadeOut");
	}
	
	public IEnumerator ToWorld()
	{
		MapButton.Hit = false;
		// With no player, the camera searches for the next one itself.
		GameObject player = GameObject.FindWithTag("Player");
		Cam.target = player ? (Transform)player.GetComponent(typeof(Transform)) : null;
		MapMode = false;
		this.Gui.Play("GuiFadeIn");
		// The world layers come back only after a one-second wait for the GUI fade-in, unless the
		// map was opened again meanwhile.
		yield return new WaitForSeconds(1); 
		if (!MapMode) Camera.main.cullingMask = WorldLayers; 
	}
}
