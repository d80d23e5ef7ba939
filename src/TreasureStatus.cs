/*
 * Copies the stored values of Treasure1 to Treasure8 into public string fields every frame. Their
 * current state, such as Active, Found or an empty string for a missing key, then shows in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]

public class TreasureStatus : MonoBehaviour {

	//Status
	public string Treasure1Status;
	public string Treasure2Status;
	public string Treasure3Status;
	public string Treasure4Status;
	public string Treasure5Status;
	public string Treasure6Status;
	public string Treasure7Status;
	public string Treasure8Status;

	public void Update () {
		Treasure1Status = PlayerPrefs.GetString("Treasure1");
		Treasure2Status = PlayerPrefs.GetString("Treasure2");
		Treasure3Status = PlayerPrefs.GetString("Treasure3");
		Treasure4Status = PlayerPrefs.GetString("Treasure4");
		Treasure5Status = PlayerPrefs.GetString("Treasure5");
		Treasure6Status = PlayerPrefs.GetString("Treasure6");
		Treasure7Status = PlayerPrefs.GetString("Treasure7");
		Treasure8Status = PlayerPrefs.GetString("Treasure8");
	}
}
