/*
 * Runs a quest as one coroutine whose stage is saved in the "Quest4" PlayerPrefs value, so a
 * reload resumes at that stage. At "Active" it shows a briefing when the player reaches a trigger,
 * then saves "Active2". The second block checks the value again in the same pass, so play runs
 * straight on through area triggers, a battle and a return trigger. Completion awards bronze,
 * activates "Quest5" and creates the next quest object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Quest4 : MonoBehaviour {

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
	public Transform SanPedro;
	public GameObject NextQuest;
	public AztecFrigate LastShip;
	
	public virtual IEnumerator Start () {
		// Scene objects are looked up by name here, so these fields are overwritten whatever was
		// set in the Inspector.
		Joystick = GameObject.Find("Joystick").GetComponent("FloatingJoystick") as FloatingJoystick;
		Cam = GameObject.Find("CameraPivot").GetComponent("ShipCamera") as ShipCamera;
		Map = GameObject.Find("Map").GetComponent("MiniMap") as MiniMap;
		QuestGate = GameObject.Find("TikenharuGate").GetComponent("Gate") as Gate;
		Music = GameObject.Find("Music").GetComponent("MusicMan") as MusicMan;
		Icon = GameObject.Find("QuestIconTikenharu").GetComponent("QuestIcon") as QuestIcon;
		if (PlayerPrefs.GetString("Quest4") == "Active") {
			while (PlayerPrefs.GetString("Quest4") != "Active") {
				yield return null;
			}
			QuestTrigger.enabled = true;
			QuestGate.StartCoroutine(QuestGate.Close());
			Map.Objective = new Vector3(106, 11, -61);
			while (!QuestTrigger.enter) {
				yield return null;
			}
			// Input is disabled and the camera aimed at SanPedro while the briefing is open; both
			// are restored only after the message is acknowledged.
			Joystick.Disable();
			Cam.target = SanPedro;
			yield return new WaitForSeconds(1);
			QuestMsg.Open();
			while (!QuestMsg.Okay) {
				yield return null;
			}
			Cam.target = GameObject.FindWithTag("Player").GetComponent("Transform") as Transform;
			Joystick.enabled = true;
			// Saving "Active2" before the next check starts the battle stage at once, and a later
			// load skips the briefing.
			PlayerPrefs.SetString("Quest4", "Active2");
		}
		if (PlayerPrefs.GetString("Quest4") == "Active2") {
			Map.Objective = new Vector3(250, 11, -290);
			while (!StartTrigger.enter) {
				yield return null;
			}
			Music.StartCoroutine(Music.PlayBattle());
			Map.Objective = new Vector3(470, 11, -318);
			while (!EventTrigger.enter) {
				yield return null;
			}
			WhyAttackSpeech.Target = GameObject.FindWithTag("Player").GetComponent("Transform") as Transform;
			WhyAttackSpeech.Speak();
			yield return new WaitForSeconds(3.5f);
			InvestigateSpeech.Target = GameObject.FindWithTag("Player").GetComponent("Transform") as Transform;
			InvestigateSpeech.Speak();
			// The return trigger is enabled only once LastShip's health reaches zero or below.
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
			yield return new WaitForSeconds(1);
			Icon.Bronze();
			// "Quest5" is set to the value Quest5's Start waits for, before the next quest is
			// created at the origin and this object is destroyed.
			PlayerPrefs.SetString("Quest4", "Comp1");
			PlayerPrefs.SetString("Quest5", "Active");
			Instantiate(NextQuest, Vector3.zero, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	
}
