/*
 * Scripts a quest as one Start coroutine that moves through cutscenes, objectives and rewards by
 * polling flags on other objects, such as enter and Okay. It first finds shared scene objects by
 * name, then waits until the PlayerPrefs key "Quest6" holds "Active" or "Active2". The "Active"
 * stage ends by saving "Active2", so after a reload the quest resumes at the second stage. The
 * second stage leads the player through two area triggers, a fight and an escape. At the end it
 * pays coins, spawns treasures, marks the quest done, creates the next quest object and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Quest6 : MonoBehaviour {
	
	public FloatingJoystick Joystick;
	public ShipCamera Cam;
	public MiniMap Map;
	
	public Gate QuestGate;
	public MusicMan Music;
	
	public TreasureSpawner Treasure;
	public QuestIcon Icon;
	public Shop Store;
	public QuestTrigger QuestTrigger;
	public QuestTrigger QuestCompTrigger;
	public AreaTrigger StartTrigger;
	public AreaTrigger RamirezTrigger;
	
	public EnemyAreaTrigger EscapeTrigger;
	
	public QuestMessage QuestMsg;
	public QuestMessage RewardMsg;
	public QuestMessage QuestCompMsg;
	
	public Animation RamirezSpeech;
	public Animation DamnSpeech;
	public Animation EscapeSpeech;
	public SpeechBubble EscapeBubble;
	public Animation WellSpeech;
	public SpeechBubble WellBubble;
	public Animation KrakenSpeech;
	public SpeechBubble KrakenBubble;
	public Animation HelpSpeech;
	public Animation WhatSpeech;
	public GUITexture Fade;
	
	public Animation HelpAnim;
	public Transform HelpShip;
	public RamirezDestroyer Ramirez;
	public Transform SanPedro;
	
	public Transform CompleteTrigger;
	public GameObject NextQuest;
	
	public AreaTrigger VayneTrigger;
	public Animation VayneAnim;
	public VayneManOfWar VayneShip;
	public Transform VaynePos;
	public Animation VayneSpeech1;
	public Animation VayneSpeech2;
	/// <summary>
	/// Set when the encounter cutscene runs, so it plays at most once while waiting for
	/// QuestTrigger. Because the field is public, an inspector value of true skips the cutscene.
	/// </summary>
	public bool VayneEncountered;
	
	IEnumerator Start ()
	{
		Joystick = GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick)) as FloatingJoystick;
		Cam = GameObject.Find("CameraPivot").GetComponent(typeof(ShipCamera)) as ShipCamera;
        Map = GameObject.Find("Map").GetComponent(typeof(MiniMap)) as MiniMap;
		QuestGate = GameObject.Find("TeraGate").GetComponent(typeof(Gate)) as Gate;
		Music = GameObject.Find("Music").GetComponent(typeof(MusicMan)) as MusicMan;
		Treasure = GameObject.Find("Treasures").GetComponent(typeof(TreasureSpawner)) as TreasureSpawner;
		Icon = GameObject.Find("QuestIconTerasia").GetComponent(typeof(QuestIcon)) as QuestIcon;
		Store = GameObject.Find("Shop").GetComponent(typeof(Shop)) as Shop;
		// Checked once per frame. Both stages share this one wait, so the coroutine idles here
		// until something else writes one of the two values.
		while (PlayerPrefs.GetString("Quest6") != "Active" && PlayerPrefs.GetString("Quest6") != "Active2")
		{
			yield return null;
		}
		// The gate is closed for either stage. It reopens for the fight and again on completion.
		QuestGate.StartCoroutine(QuestGate.Close());
		if (PlayerPrefs.GetString("Quest6") == "Active")
		{
			QuestTrigger.enabled = true;
			Map.Objective = new Vector3(106, 11, -61);
			while (!QuestTrigger.enter)
			{
				// Checked inside the wait loop so the encounter can happen on the way. While its
				// timed steps run, the loop does not look at QuestTrigger.
				if (VayneTrigger.enter && !VayneEncountered)
				{
					VayneEncountered = true;
					Joystick.Disable();
					Music.StartCoroutine(Music.PlayEncounter());
					Cam.target = VaynePos;
					VayneAnim.Play();
					yield return new WaitForSeconds(5);
					VayneSpeech1.Play();
					yield return new WaitForSeconds(4);
					VayneSpeech2.Play();
					yield return new WaitForSeconds(3);
					VayneShip.enabled = true;
					yield return new WaitForSeconds(6);
					Cam.target = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
					Music.StartCoroutine(Music.PlayBackground());
					Joystick.enabled = true;
				}
				yield return null;
			}
			Joystick.Disable();
			Cam.target = SanPedro;
			WhatSpeech.Play();
			yield return new WaitForSeconds(3);
			Cam.target = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
			WellBubble.Target = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
			WellSpeech.Play();
			yield return new WaitForSeconds(2);
			Map.enabled = false;
			// Alpha rises by 0.02 per frame, so fading from 0 takes about 50 frames and the time
			// depends on the frame rate. The minimap stays disabled until the fade back out ends.
			while (Fade.color.a < 1)
			{
				Fade.color = new Color(Fade.color.r, Fade.color.g, Fade.color.b, Fade.color.a + 0.02f);
				yield return null;
			}
			yield return new WaitForSeconds(1);
			while (Fade.color.a > 0)
			{
				Fade.color = new Color(Fade.color.r, Fade.color.g, Fade.color.b, Fade.color.a - 0.02f);
				yield return null;
			}
			Map.enabled = true;
			KrakenBubble.Target = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
			KrakenSpeech.Play();
			yield return new WaitForSeconds(4);
			Cam.target = SanPedro;
			RewardMsg.Open();
			// Coins are added only after the player confirms the reward message.
			while (!RewardMsg.Okay)
			{
				yield return null;
			}
			Store.Coins += 500;
			yield return new WaitForSeconds(2);
			HelpAnim.Play();
			Cam.target = HelpShip;
			yield return new WaitForSeconds(2);
			HelpSpeech.Play();
			yield return new WaitForSeconds(4);
			Cam.target = SanPedro;
			yield return new WaitForSeconds(2);
			QuestMsg.Open();
			while (!QuestMsg.Okay)
			{
				yield return null;
			}
			Cam.target = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
			Joystick.enabled = true;
			// Saving this value lets a later load skip the first stage, and it makes the next
			// check true in this same run.
			PlayerPrefs.SetString("Quest6", "Active2");
		}
		// This is a separate if rather than an else, so play falls straight through from stage one
		// or starts here when resuming.
		if (PlayerPrefs.GetString("Quest6") == "Active2")
		{
			Map.Objective = new Vector3(-334, 11, 88);
			while (!StartTrigger.enter)
			{
				yield return null;
			}
			Music.StartCoroutine(Music.PlayBattle());
			Map.Objective = new Vector3(-337, 11, 291);
			while (!RamirezTrigger.enter)
			{
				yield return null;
			}
			QuestGate.StartCoroutine(QuestGate.Open());
			yield return new WaitForSeconds(1);
			RamirezSpeech.Play("SpeechBubble");
			// The fight lasts until Ramirez's health is at or below 10. Setting escape then hands
			// control to that object, and the player must reach EscapeTrigger.
			while (Ramirez.Health > 10)
			{
				yield return null;
			}
			Ramirez.escape = true;
			DamnSpeech.Play("SpeechBubble");
			while (!EscapeTrigger.enter)
			{
				yield return null;
			}
			QuestGate.StartCoroutine(QuestGate.Close());
			yield return new WaitForSeconds(2);
			EscapeBubble.Target = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
			EscapeSpeech.Play("SpeechBubble");
			yield return new WaitForSeconds(4);
			Music.StartCoroutine(Music.PlayBackground());
			Cam.target = CompleteTrigger;
			yield return new WaitForSeconds(1);
			// The trigger is enabled only after the camera has shown its location, so it cannot
			// fire before the player has seen it.
			QuestCompTrigger.enabled = true;
			yield return new WaitForSeconds(2);
			Cam.target = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
			while (!QuestCompTrigger.enter)
			{
				yield return null;
			}
			Joystick.Disable();
			Music.QuestComplete();
			QuestCompMsg.Open();
			while (!QuestCompMsg.Okay)
			{
				yield return null;
			}
			// Paid only after the completion message is dismissed, with the same amount as the
			// first-stage reward.
			Store.Coins += 500;
			Joystick.enabled = true;
			QuestGate.StartCoroutine(QuestGate.Open());
			Treasure.Spawn8();
			// Each spawn is paired with a saved "Active" flag, so the treasures' state outlasts
			// this object.
			PlayerPrefs.SetString("Treasure8", "Active");
			Treasure.Spawn9();
			PlayerPrefs.SetString("Treasure9", "Active");
			Treasure.Spawn10();
			PlayerPrefs.SetString("Treasure10", "Active");
			yield return new WaitForSeconds(1);
			Icon.Bronze();
			// "Comp1" matches neither value in the opening wait loop, so a later instance of this
			// script would keep waiting there.
			PlayerPrefs.SetString("Quest6", "Comp1");
			PlayerPrefs.SetString("Quest7", "Active");
			// The next quest object is created before this one destroys itself, which also ends
			// this coroutine.
			Instantiate(NextQuest, Vector3.zero, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
