/*
 * Shows ammo as "current/max" text and a ring image chosen by the ammo fraction.
 */
using UnityEngine;

[System.Serializable()]
public class AmmoCount2 : MonoBehaviour {
	
	public Cannons player;
	public GUITexture Circle;
	public Texture[] Images;
	public float Percent;

	// Update is called once per frame
	public void Update () {
		if(player == null){
			GameObject found = GameObject.FindWithTag("Player");
			if(found == null) return;
			player = (Cannons)found.GetComponent(typeof(Cannons));
		}
		else{
			guiText.text = player.Ammo.ToString() + "/" + player.MaxAmmo.ToString();
		}

		// Integer maths: 15 of 30 ammo gives 600/30 = 20, and full ammo gives index 40.
		Percent = player.Ammo * 40 / player.MaxAmmo;

		Circle.texture = Images[(int)Percent];
	}
}
