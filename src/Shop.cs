/*
 * Runs a ship shop through Mode, with the states "Closed", "Opening", "Open" and "Closing".
 * OpenShop and CloseShop fade a Fader texture up, swap the main camera's culling mask behind it,
 * then fade back down; CloseShop restores map or world layers according to FromMap. While the shop
 * is open, horizontal drags in the screen's middle band slide the Ships row. Once no touch
 * remains, the row snaps to the nearest of four slots, recorded in CurrentShip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Shop : MonoBehaviour
{
	
	public Transform Ships;
	public int CurrentShip;
	public Button ShopButton;
	public string Mode = "Closed";
	public LayerMask ShopLayers;
	public LayerMask WorldLayers;
	public LayerMask MapLayers;
	public GUITexture Fader;
	public Gui Gui;
	public Vector3 Location;
	public int Coins;
	public HealthDialog Refill;
	public bool FromMap;
	
	public virtual void FixedUpdate ()
	{
		if (ShopButton.Hit && (Mode == "Closed")) {
		}
		// Clearing Hit first keeps the same press from starting CloseShop again on the next step,
		// and Mode leaving "Open" stops the drag handling.
		if (ShopButton.Hit && (Mode == "Open")) {
			ShopButton.Hit = false;
			StartCoroutine(CloseShop());
		}
		if (Mode == "Open") {
			Vector3 position;
			if (Input.touchCount > 0) {
				Touch[] Touches = Input.touches;
				for (int i = 0; i < Touches.Length; i++) {
					if (((Touches[i].position.y / Screen.height) > 0.2f) && ((Touches[i].position.y / Screen.height) < 0.8f)) {
						position = Ships.position;
						position.x = Mathf.Clamp(Ships.position.x + (Touches[i].deltaPosition.x * 0.002f), -0.9f, 0.66f);
						Ships.position = position;
					}
					// A touch in the bottom-left corner, below 20% of the height and left of 30%
					// of the width, calls Refill.Open on every step it is held.
					if (((Touches[i].position.y / Screen.height) < 0.2f) && ((Touches[i].position.x / Screen.width) < 0.3f)) {
						Refill.Open();
					}
				}
			} else if (Ships.position.x > 0.35f) {
				position = Ships.position;
				position.x = Mathf.SmoothStep(Ships.position.x, 0.5f, (Time.deltaTime * 20));
				Ships.position = position;
				CurrentShip = 1;
			} else if ((Ships.position.x < 0.35f) && (Ships.position.x > 0.03f)) {
				position = Ships.position;
				position.x = Mathf.SmoothStep(Ships.position.x, 0.187f, (Time.deltaTime * 20));
				Ships.position = position;
				CurrentShip = 2;
			} else if ((Ships.position.x < 0.03f) && (Ships.position.x > - 0.28f)) {
				position = Ships.position;
				position.x = Mathf.SmoothStep(Ships.position.x, - 0.13f, (Time.deltaTime * 20));
				Ships.position = position;
				CurrentShip = 3;
			} else if (Ships.position.x < - 0.28f) {
				position = Ships.position;
				position.x = Mathf.SmoothStep(Ships.position.x, - 0.454f, (Time.deltaTime * 20));
				Ships.position = position;
				CurrentShip = 4;
			}
		}
		
		
		
	}
	
	public IEnumerator OpenShop()
	{
		Mode = "Opening";
		Color color;
		// Each fade lerps toward a target past its threshold, 0.6 for 0.5 and −0.1 for 0, so the
		// loop can end; a lerp toward the threshold itself would approach it without reaching it.
		while (this.Fader.color.a < 0.5f) {
			color = this.Fader.color;
			color.a = Mathf.Lerp(this.Fader.color.a, 0.6f, (Time.deltaTime * 10));
			this.Fader.color = color;
			yield return new WaitForFixedUpdate(); 
		}
		Camera.main.cullingMask = ShopLayers; 
		this.Gui.Disable();
		
		while (this.Fader.color.a >0) {
			color = this.Fader.color;
			color.a = Mathf.Lerp(this.Fader.color.a, - 0.1f, (Time.deltaTime * 10));
			this.Fader.color = color;
			yield return new WaitForFixedUpdate(); 
		}
		
		
		yield return new WaitForSeconds(0.5f);
		Mode = "Open";
	}
	
	public IEnumerator CloseShop()
	{
		
		Mode = "Closing";
		Color color;
		
		while (this.Fader.color.a < 0.5f) {
			color = this.Fader.color;
			color.a = Mathf.Lerp(this.Fader.color.a, 0.6f, (Time.deltaTime * 10));
			this.Fader.color = color;
			yield return new WaitForFixedUpdate(); 
		}
		
		
		
		
		if (this.FromMap) {
			Camera.main.cullingMask = MapLayers; 
			this.FromMap = false;
		}else {
			Camera.main.cullingMask = WorldLayers; 	
			this.Gui.Enable();
		}
		while (this.Fader.color.a >0) {
			color = this.Fader.color;
			color.a = Mathf.Lerp(this.Fader.color.a, - 0.1f, (Time.deltaTime * 10));
			this.Fader.color = color;
			yield return new WaitForFixedUpdate(); 
		}
		
		Mode = "Closed";

	}
}
