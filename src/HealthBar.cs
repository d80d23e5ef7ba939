/*
 * Each frame, this GUI texture's width is scaled to the player ship's health, and the player is
 * looked up by tag until one exists.
 */
using UnityEngine;

[System.Serializable]
public class HealthBar : MonoBehaviour
{
		public ShipControl player;
	
		public virtual void Update ()
		{
				
				if (player == null) {
						GameObject found = GameObject.FindWithTag("Player");
						if (found) player = (ShipControl)found.GetComponent(typeof(ShipControl));
				}else {
						Rect pixelInset = guiTexture.pixelInset;
						pixelInset.width = player.Health * 0.003f * Screen.width;
						guiTexture.pixelInset = pixelInset;
				}
		}
}
