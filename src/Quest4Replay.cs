/*
 * Replays the quest's battle stage as a challenge. The player is moved to a fixed start, and the
 * map's challenge marker guides them through the same triggers, speeches and final ship as the
 * main quest. On completion, the saved "Quest4" value upgrades the medal one tier. Update ends the
 * replay early if the player's health drops below 1, clearing the marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Quest4Replay : MonoBehaviour {

	public FloatingJoystick Joystick;
	public ShipCamera Cam;
	public MiniMap Map;
	public Gate QuestGate;
	public MusicMan Music;
	public QuestIcon Icon;
	public QuestTrigger QuestTrigger;
	public QuestTrigger QuestCompTrigger;
	public AreaTrigger StartTrigger;
	public AreaTrigger EventTrigger;
	public QuestMessage QuestMsg;
	public QuestMessage QuestCompMsg;
	public SpeechBubble WhyAttackSpeech;
	public SpeechBubble InvestigateSpeech;
	public AztecFrigate LastShip;
	public Transform Player;
	public ShipControl PlayerStats;
	
	public virtual IEnumerator Start () {
		Joystick = GameObject.Find("Joystick").GetComponent("FloatingJoystick") as FloatingJoystick;
		Cam = GameObject.Find("CameraPivot").GetComponent("ShipCamera") as ShipCamera;
		Map = GameObject.Find("Map").GetComponent("MiniMap") as MiniMap;
		QuestGate = GameObject.Find("TikenharuGate").GetComponent("Gate") as Gate;
		Music = GameObject.Find("Music").GetComponent("MusicMan") as MusicMan;
		Icon = GameObject.Find("QuestIconTikenharu").GetComponent("QuestIcon") as QuestIcon;
		Player = GameObject.FindWithTag("Player").GetComponent("Transform") as Transform;
		PlayerStats = GameObject.FindWithTag("Player").GetComponent("ShipControl") as ShipControl;
		// Teleporting the player before the first wait makes each replay begin from the same
		// point, wherever it was launched.
		Player.position = new Vector3(244, 2.1f, -242);
		Map.ChallengeActive = true;
		Map.Challenge = new Vector3(250, 11, -290);
		while (!StartTrigger.enter) {
			yield return null;
		}
		Music.StartCoroutine(Music.PlayBattle());
		Map.Challenge = new Vector3(470, 11, -318);
		while (!EventTrigger.enter) {
			yield return null;
		}
		WhyAttackSpeech.Target = GameObject.FindWithTag("Player").GetComponent("Transform") as Transform;
		WhyAttackSpeech.Speak();
		yield return new WaitForSeconds(3.5f);
		InvestigateSpeech.Target = GameObject.FindWithTag("Player").GetComponent("Transform") as Transform;
		InvestigateSpeech.Speak();
		while (LastShip.Health > 0) {
			yield return null;
		}
		QuestCompTrigger.enabled = true;
		while (!QuestCompTrigger.enter) {
			yield return null;
		}
		Music.StartCoroutine(Music.PlayBackground());
		QuestGate.StartCoroutine(QuestGate.Open());
		Joystick.Disable();
		Music.QuestComplete();
		QuestCompMsg.Open();
		while (!QuestCompMsg.Okay) {
			yield return null;
		}
		Joystick.enabled = true;
		// The icon is chosen from the saved state before that state is advanced. "Comp1" shows
		// silver and is saved as "Comp2", and "Comp2" shows gold and becomes "Comp3". Any other
		// value, such as "Comp3", changes neither.
		if (PlayerPrefs.GetString("Quest4") == "Comp1") {
			Icon.Silver();
		}
		if (PlayerPrefs.GetString("Quest4") == "Comp2") {
			Icon.Gold();
		}
		Map.ChallengeActive = false;
		if (PlayerPrefs.GetString("Quest4") == "Comp1") {
			PlayerPrefs.SetString("Quest4", "Comp2");
		}
		else if (PlayerPrefs.GetString("Quest4") == "Comp2") {
			PlayerPrefs.SetString("Quest4", "Comp3");
		}
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Health of 0 or less counts as defeat. Destroying the object also stops the Start
		// coroutine, so no medal or state change is recorded.
		if (PlayerStats.Health < 1) {
			Map.ChallengeActive = false;
			Destroy(gameObject);
		}
	}
	
}
