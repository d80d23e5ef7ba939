/*
 * Draws a two-layer player health bar that trails a smoothed value, inside a segmented frame sized
 * to maximum health. Each frame it finds the player by tag if needed. It then picks a per-maximum
 * scale and shows one segment per 50 maximum health, with an end cap on the last. Next it steps
 * SmoothHealth one point toward actual health and sizes both bars from these values. The counter
 * shows the smoothed value over the maximum.
 */
using UnityEngine;

[System.Serializable]
public class HealthBar2 : MonoBehaviour
{
	
	public GUITexture Bar1;
	public GUITexture Bar2;
	public Texture Seg;
	public Texture End;
	public GUITexture Seg2;
	public GUITexture Seg3;
	public GUITexture Seg4;
	public GUITexture Seg5;
	public GUITexture Seg6;
	public ShipControl Player;
	public int SmoothHealth;
	public float MaxLength;
	public GUIText Count;
	
	public virtual void Update ()
	{
		
		if (Player == null) {
			GameObject found = GameObject.FindWithTag("Player");
			if (found == null) return;
			Player = (ShipControl)found.GetComponent(typeof(ShipControl));
		}
		// Only maximums of 50 through 250 in steps of 50 match; any other value leaves MaxLength
		// and the segments as last set, or at their inspector values.
		if (Player.MaxHealth == 50) {
			MaxLength = 0.00230f;
			Seg2.enabled = true;
			Seg3.enabled = false;
			Seg4.enabled = false;
			Seg5.enabled = false;
			Seg6.enabled = false;
			Seg2.texture = End;
		}
		if (Player.MaxHealth == 100) {
			MaxLength = 0.0020f;
			Seg2.enabled = true;
			Seg3.enabled = true;
			Seg4.enabled = false;
			Seg5.enabled = false;
			Seg6.enabled = false;
			Seg2.texture = Seg;
			Seg3.texture = End;
		}
		if (Player.MaxHealth == 150) {
			MaxLength = 0.00185f;
			Seg2.enabled = true;
			Seg3.enabled = true;
			Seg4.enabled = true;
			Seg5.enabled = false;
			Seg6.enabled = false;
			Seg2.texture = Seg;
			Seg3.texture = Seg;
			Seg4.texture = End;
		}
		if (Player.MaxHealth == 200) {
			MaxLength = 0.0018f;
			Seg2.enabled = true;
			Seg3.enabled = true;
			Seg4.enabled = true;
			Seg5.enabled = true;
			Seg6.enabled = false;
			Seg2.texture = Seg;
			Seg3.texture = Seg;
			Seg4.texture = Seg;
			Seg5.texture = End;
		}
		if (Player.MaxHealth == 250) {
			MaxLength = 0.00177f;
			Seg2.enabled = true;
			Seg3.enabled = true;
			Seg4.enabled = true;
			Seg5.enabled = true;
			Seg6.enabled = true;
			Seg2.texture = Seg;
			Seg3.texture = Seg;
			Seg4.texture = Seg;
			Seg5.texture = Seg;
			Seg6.texture = End;
		}
		
		// SmoothHealth moves one point per frame, so a drop from 100 to 70 takes 30 frames to
		// catch up, and the frame rate sets the speed.
		if (this.SmoothHealth > Player.Health) {
			this.SmoothHealth--;
		}
		if (this.SmoothHealth < Player.Health) {
			this.SmoothHealth++;
		}
		// Healing: Bar2 shows the new health in green with Bar1 trailing at the smoothed value. At a
		// steady health both bars show it.
		if (Player.Health >= this.SmoothHealth) {
			Rect bar2Inset = Bar2.pixelInset;
			bar2Inset.width = Player.Health * MaxLength * Screen.width;
			Bar2.pixelInset = bar2Inset;
			Bar2.color = Color.green;
			Rect bar1Inset = Bar1.pixelInset;
			bar1Inset.width = SmoothHealth * MaxLength * Screen.width;
			Bar1.pixelInset = bar1Inset;
		}
		// Damage: Bar1 drops to the new health at once, while red Bar2 shows the smoothed value
		// shrinking behind it.
		if (Player.Health < this.SmoothHealth) {
			Rect bar1Inset = Bar1.pixelInset;
			bar1Inset.width = Player.Health * MaxLength * Screen.width;
			Bar1.pixelInset = bar1Inset;
			Bar2.color = Color.red;
			Rect bar2Inset = Bar2.pixelInset;
			bar2Inset.width = this.SmoothHealth * MaxLength * Screen.width;
			Bar2.pixelInset = bar2Inset;
		}
		
		
		
		
		Count.text = this.SmoothHealth.ToString() + "/" + Player.MaxHealth;
	}
}
