/*
 * Every frame, in edit mode as well, copies the saved location, ship, health, ammo, coins and nine
 * quest states from PlayerPrefs into public fields, which shows the stored values in the
 * inspector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Playerprefs : MonoBehaviour {

	public int location;
	public string CurrentQuest;
	public int CurrentShip;

	public int health;
	public int ammo;
	public int coins;

	public string Quest0;
	public string Quest1;
	public string Quest2;
	public string Quest3;
	public string Quest4;
	public string Quest5;
	public string Quest6;
	public string Quest7;
	public string Quest8;

	public void Update () {
		// Missing keys read as 0 for integers and as an empty string for the quest entries.
		location = PlayerPrefs.GetInt("Location");
		CurrentShip = PlayerPrefs.GetInt("CurrentShip");

		health = PlayerPrefs.GetInt("Health");
		ammo = PlayerPrefs.GetInt("Ammo");
		coins = PlayerPrefs.GetInt("Coins");

		Quest0 = PlayerPrefs.GetString("Quest0");
		Quest1 = PlayerPrefs.GetString("Quest1");
		Quest2 = PlayerPrefs.GetString("Quest2");
		Quest3 = PlayerPrefs.GetString("Quest3");
		Quest4 = PlayerPrefs.GetString("Quest4");
		Quest5 = PlayerPrefs.GetString("Quest5");
		Quest6 = PlayerPrefs.GetString("Quest6");
		Quest7 = PlayerPrefs.GetString("Quest7");
		Quest8 = PlayerPrefs.GetString("Quest8");

	}
}
