/*
 * Runs the kraken quest as a single coroutine that idles until "Quest5" becomes "Active", the
 * value set when the previous quest completes. It then marks the objective and starts the boss
 * fight at the trigger. After the kraken is defeated it briefly shows the finish point. Reaching
 * that point pays coins, unlocks four treasures and hands off to "Quest6".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Quest5 : MonoBehaviour {

	public FloatingJoystick Joystick;
	public ShipCamera Cam;
	public MiniMap Map;
	public MusicMan Music;
	public TreasureSpawner Treasure;
	public QuestIcon Icon;
	public Shop Store;
	public QuestTrigger QuestTrigger;
	public QuestTrigger QuestCompTrigger;
	public QuestMessage QuestMsg;
	public QuestMessage QuestCompMsg;
	public KrakenBoss Kraken;
	public Transform FinPos;
	public GameObject NextQuest;
	
	public virtual IEnumerator Start () {
		Joystick = GameObject.Find("Joystick").GetComponent("FloatingJoystick") as FloatingJoystick;
		Cam = GameObject.Find("CameraPivot").GetComponent("ShipCamera") as ShipCamera;
		Map = GameObject.Find("Map").GetComponent("MiniMap") as MiniMap;
		Music = GameObject.Find("Music").GetComponent("MusicMan") as MusicMan;
		Treasure = GameObject.Find("Treasures").GetComponent("TreasureSpawner") as TreasureSpawner;
		Icon = GameObject.Find("QuestIconKraken").GetComponent("QuestIcon") as QuestIcon;
		Store = GameObject.Find("Shop").GetComponent("Shop") as Shop;
		// Polling each frame lets this object exist before its quest is unlocked; Start goes no
		// further until the value matches.
		while (PlayerPrefs.GetString("Quest5") != "Active") {
			yield return null;
		}
		QuestTrigger.enabled = true;
		Map.Objective = new Vector3(547, 11, -144);
		while (!QuestTrigger.enter) {
			yield return null;
		}
		Kraken.StartCoroutine(Kraken.Fight());
		while (!Kraken.Defeat) {
			yield return null;
		}
		Map.Objective = new Vector3(600, 11, -120);
		// The camera shows FinPos for two seconds, the completion trigger is enabled, and one
		// second later the view returns to the player ship.
		Cam.target = FinPos;
		yield return new WaitForSeconds(2);
		QuestCompTrigger.enabled = true;
		yield return new WaitForSeconds(1);
		Cam.target = GameObject.FindWithTag("Player").GetComponent("Transform") as Transform;
		while (!QuestCompTrigger.enter) {
			yield return null;
		}
		Joystick.Disable();
		Music.QuestComplete();
		QuestCompMsg.Open();
		while (!QuestCompMsg.Okay) {
			yield return null;
		}
		Store.Coins += 500;
		Icon.Bronze();
		Joystick.enabled = true;
		// Each spawned treasure also gets its "TreasureN" key saved as "Active". The next quest is
		// created only after the 500-coin reward and every state write.
		Treasure.Spawn4();
		PlayerPrefs.SetString("Treasure4", "Active");
		Treasure.Spawn5();
		PlayerPrefs.SetString("Treasure5", "Active");
		Treasure.Spawn6();
		PlayerPrefs.SetString("Treasure6", "Active");
		Treasure.Spawn7();
		PlayerPrefs.SetString("Treasure7", "Active");
		PlayerPrefs.SetString("Quest5", "Comp1");
		PlayerPrefs.SetString("Quest6", "Active");
		Instantiate(NextQuest, Vector3.zero, Quaternion.identity);
		Destroy(gameObject);
	}
	
}
