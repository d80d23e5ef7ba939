/*
 * Shows the player's cannon ammo as on-screen text, finding the Player-tagged object's Cannons
 * component once it exists.
 */
using UnityEngine;

[System.Serializable()]
public class AmmoCount : MonoBehaviour {

	public Cannons player;
	// Update is called once per frame
	public void Update () {
		if(player == null){
			GameObject found = GameObject.FindWithTag("Player");
			if(found) player = (Cannons)found.GetComponent(typeof(Cannons));
		}
		else{
			guiText.text = player.Ammo.ToString();
		}
	}
}
