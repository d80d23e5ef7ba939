/*
 * On Start, spawns a Chest for each of the keys Treasure1 to Treasure10 whose stored value is
 * Active, at the TreasureLoc transform with the same number. Each spawned chest's Treasure
 * component gets that key as its SaveString. Touching the chest then writes Found, so that chest
 * is not spawned on later loads. Keys with any other value, or missing keys, spawn nothing.
 */
using UnityEngine;

[System.Serializable]

public class TreasureSpawner : MonoBehaviour {
	
	//Treasurehunt
	public GameObject Chest;
	public GameObject Icon;

	/// <summary>
	/// Each location pairs with the key of the same number: TreasureLoc4 is used only when
	/// Treasure4 is Active.
	/// </summary>
	public Transform TreasureLoc1;
	public Transform TreasureLoc2;
	public Transform TreasureLoc3;
	public Transform TreasureLoc4;
	public Transform TreasureLoc5;
	public Transform TreasureLoc6;
	public Transform TreasureLoc7;
	public Transform TreasureLoc8;
	public Transform TreasureLoc9;
	public Transform TreasureLoc10;

	public void Start () {	
	
	// The checks are independent, so any number of chests can appear at once.
	if (PlayerPrefs.GetString("Treasure1") == "Active"){
	Spawn1();
	}
	
	if (PlayerPrefs.GetString("Treasure2") == "Active"){
	Spawn2();
	}
	
	if (PlayerPrefs.GetString("Treasure3") == "Active"){
	Spawn3();
	}
	
	if (PlayerPrefs.GetString("Treasure4") == "Active"){
	Spawn4();
	}
	
	if (PlayerPrefs.GetString("Treasure5") == "Active"){
	Spawn5();
	}
	
	if (PlayerPrefs.GetString("Treasure6") == "Active"){
	Spawn6();
	}
	if (PlayerPrefs.GetString("Treasure7") == "Active"){
	Spawn7();
	}
	
	if (PlayerPrefs.GetString("Treasure8") == "Active"){
	Spawn8();
	}
	
	if (PlayerPrefs.GetString("Treasure9") == "Active"){
	Spawn9();
	}
	
	if (PlayerPrefs.GetString("Treasure10") == "Active"){
	Spawn10();
	}
	}

	public void Spawn1(){
	// The as cast gives a GameObject, so its Treasure component can be reached. The Chest prefab
	// must carry a Treasure component for the next line to work.
	GameObject Spawned = Instantiate(Chest, TreasureLoc1.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure1";
	}
	
	public void Spawn2(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc2.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure2";
	}
	
	public void Spawn3(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc3.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure3";
	}
	
	public void Spawn4(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc4.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure4";
	}
	
	public void Spawn5(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc5.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure5";
	}
	
	public void Spawn6(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc6.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure6";
	}
	
	public void Spawn7(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc7.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure7";
	}
	
	public void Spawn8(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc8.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure8";
	}
	
	public void Spawn9(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc9.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure9";
	}
	
	/// <summary>
	/// The key string written here must equal the one tested in Start, or the chest would clear a
	/// different entry.
	/// </summary>
	public void Spawn10(){
	GameObject Spawned = Instantiate(Chest, TreasureLoc10.position, Quaternion.identity) as GameObject;
	Spawned.GetComponent<Treasure>().SaveString = "Treasure10";
	}
}
