/*
 * Restores and records progress through PlayerPrefs. On Start, Load picks the ship prefab from
 * CurrentShip and spawns it at the savepoint stored in Location. It then starts Loadinfo to copy
 * the saved stats back, respawns active quest objects and starts music. Each frame, Update checks
 * the ten checkpoints and saves the player's current stats for any that report a hit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class SaveLoad : MonoBehaviour {
	
	/// <summary>
	/// Load sets this from Ship1 to Ship4; if CurrentShip is not 1 to 4, the value assigned in the
	/// inspector is spawned.
	/// </summary>
	public GameObject Spawn;
	public GameObject Ship1;
	public GameObject Ship2;
	public GameObject Ship3;
	public GameObject Ship4;
	
	public ShipControl Player;
	public Cannons PlayerCannons;
	
	public Shop Store;
	
	//Savepoint locations
	public Checkpoint Savepoint1;
	public Checkpoint Savepoint2;
	public Checkpoint Savepoint3;
	public Checkpoint Savepoint4;
	public Checkpoint Savepoint5;
	public Checkpoint Savepoint6;
	public Checkpoint Savepoint7;
	public Checkpoint Savepoint8;
	public Checkpoint Savepoint9;
	public Checkpoint Savepoint10;
	
	public GameObject Quest0;
	public GameObject Quest1;
	public GameObject Quest2;
	public GameObject Quest3;
	public GameObject Quest4;
	public GameObject Quest5;
	public GameObject Quest6;
	public GameObject Quest7;
	public MusicMan Music;
	
	public void Start () {
		Load();
	}

	public void Update () {
		
		// These checks do not stop at the first match, so if several checkpoints report hit in one
		// frame, Location ends at the highest index: 3 and 7 both hit leaves 7. Saving repeats
		// every frame while hit stays true.
		if (Savepoint1.hit == true){
			PlayerPrefs.SetInt("Location",1);
			Saveinfo();
		}
		if (Savepoint2.hit == true){
			PlayerPrefs.SetInt("Location",2);
			Saveinfo();
		}
		if (Savepoint3.hit == true){
			PlayerPrefs.SetInt("Location",3);
			Saveinfo();
		}
		if (Savepoint4.hit == true){
			PlayerPrefs.SetInt("Location",4);
			Saveinfo();
		}
		if (Savepoint5.hit == true){
			PlayerPrefs.SetInt("Location",5);
			Saveinfo();
		}
		if (Savepoint6.hit == true){
			PlayerPrefs.SetInt("Location",6);
			Saveinfo();
		}
		if (Savepoint7.hit == true){
			PlayerPrefs.SetInt("Location",7);
			Saveinfo();
		}
		if (Savepoint8.hit == true){
			PlayerPrefs.SetInt("Location",8);
			Saveinfo();
		}
		if (Savepoint9.hit == true){
			PlayerPrefs.SetInt("Location",9);
			Saveinfo();
		}
		if (Savepoint10.hit == true){
			PlayerPrefs.SetInt("Location",10);
			Saveinfo();
		}
	}
	
	public void Load (){
		if (PlayerPrefs.GetInt("CurrentShip") == 1){
			Spawn = Ship1;
		}
		if (PlayerPrefs.GetInt("CurrentShip") == 2){
			Spawn = Ship2;
		}
		if (PlayerPrefs.GetInt("CurrentShip") == 3){
			Spawn = Ship3;
		}
		if (PlayerPrefs.GetInt("CurrentShip") == 4){
			Spawn = Ship4;
		}
		// GetInt returns 0 for a missing key, so a fresh game also lands here: the ship spawns at
		// Savepoint1 and no stats are restored.
		if (PlayerPrefs.GetInt("Location") == 0){
			Instantiate (Spawn, Savepoint1.location, Quaternion.identity);
		}
		// Values 1 to 10 map to Savepoint1 to Savepoint10 and also restore stats; any other value
		// spawns no ship.
		if (PlayerPrefs.GetInt("Location") == 1){
			Instantiate (Spawn, Savepoint1.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 2){
			Instantiate (Spawn, Savepoint2.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 3){
			Instantiate (Spawn, Savepoint3.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 4){
			Instantiate (Spawn, Savepoint4.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 5){
			Instantiate (Spawn, Savepoint5.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 6){
			Instantiate (Spawn, Savepoint6.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 7){
			Instantiate (Spawn, Savepoint7.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 8){
			Instantiate (Spawn, Savepoint8.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 9){
			Instantiate (Spawn, Savepoint9.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		if (PlayerPrefs.GetInt("Location") == 10){
			Instantiate (Spawn, Savepoint10.location, Quaternion.identity);
			StartCoroutine("Loadinfo");
		}
		
		//Quest load
		if (PlayerPrefs.GetString("Quest0") == string.Empty){
			// Reached only when the Quest0 key is empty or missing. Any clone found by name is
			// destroyed before a new one is made.
			Destroy(GameObject.Find("Quest0(Clone)"));
			Instantiate(Quest0, Vector3.zero, Quaternion.identity);
		}
		
		if (PlayerPrefs.GetString("Quest1") == "Active"){
			Destroy(GameObject.Find("Quest1(Clone)"));
			Instantiate(Quest1, Vector3.zero, Quaternion.identity);
		}
		
		if (PlayerPrefs.GetString("Quest2") == "Active"){
			Destroy(GameObject.Find("Quest2(Clone)"));
			Instantiate(Quest2, Vector3.zero, Quaternion.identity);
		}
		
		// Quests 3, 4 and 6 also respawn in the Active2 state; the others respawn only for Active.
		if (PlayerPrefs.GetString("Quest3") == "Active" || PlayerPrefs.GetString("Quest3") == "Active2"){
			Destroy(GameObject.Find("Quest3(Clone)"));
			Instantiate(Quest3, Vector3.zero, Quaternion.identity);
		}
		
		if (PlayerPrefs.GetString("Quest4") == "Active" || PlayerPrefs.GetString("Quest4") == "Active2"){
			Destroy(GameObject.Find("Quest4(Clone)"));
			Instantiate(Quest4, Vector3.zero, Quaternion.identity);
		}
		
		if (PlayerPrefs.GetString("Quest5") == "Active"){
			Destroy(GameObject.Find("Quest5(Clone)"));
			Instantiate(Quest5, Vector3.zero, Quaternion.identity);
		}
		
		if (PlayerPrefs.GetString("Quest6") == "Active" || PlayerPrefs.GetString("Quest6") == "Active2"){
			Destroy(GameObject.Find("Quest6(Clone)"));
			Instantiate(Quest6, Vector3.zero, Quaternion.identity);
		}
		
		if (PlayerPrefs.GetString("Quest7") == "Active"){
			Destroy(GameObject.Find("Quest7(Clone)"));
			Instantiate(Quest7, Vector3.zero, Quaternion.identity);
		}
		
		//Music
		if (PlayerPrefs.GetString("Quest0") != string.Empty){
			// Music starts only once Quest0 holds some value, the reverse of the condition that
			// spawns Quest0.
			Music.StartCoroutine("PlayBackground");
		}
	}
	
	/// <summary>
	/// Looks up the Player-tagged object on each call because Load spawns the ship at runtime. Also
	/// plays this object's AudioSource.
	/// </summary>
	public void Saveinfo (){
		Player = GameObject.FindWithTag("Player").GetComponent<ShipControl>();
		PlayerCannons = GameObject.FindWithTag("Player").GetComponent<Cannons>();
		PlayerPrefs.SetInt("Health",Player.Health);
		PlayerPrefs.SetInt("Ammo",PlayerCannons.Ammo);
		PlayerPrefs.SetInt("Coins",Store.Coins);
		audio.Play();
	}
	
	/// <summary>
	/// Waits one frame, then overwrites the spawned player's Health and Ammo and the shop's Coins
	/// with saved values; a missing key yields 0.
	/// </summary>
	public IEnumerator Loadinfo (){
		yield return null;
		Player = GameObject.FindWithTag("Player").GetComponent<ShipControl>();
		PlayerCannons = GameObject.FindWithTag("Player").GetComponent<Cannons>();
		Player.Health = PlayerPrefs.GetInt("Health");
		PlayerCannons.Ammo = PlayerPrefs.GetInt("Ammo");
		Store.Coins = PlayerPrefs.GetInt("Coins");
	}
		
}
