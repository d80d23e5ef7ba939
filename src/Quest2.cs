/*
 * Drives the second quest as one coroutine that starts once PlayerPrefs marks "Quest2" as
 * "Active". The player is led through the San Pedro gate to a briefing and then out to a cargo
 * ship. An ambush follows, and the quest goes on only when both enemy ships are down. Back at the
 * quest-complete trigger the player gets a reward and the shop is unlocked. Progress is then saved
 * as Quest2 "Comp" and Quest3 "Active", the Quest3 prefab is spawned, and this object destroys
 * itself. Control is handed back and forth by disabling the joystick and moving the camera target
 * between scene transforms.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Quest2 : MonoBehaviour
{
	public FloatingJoystick Joystick;
	public ShipCamera Cam;
	public MiniMap Map;
	public Gate SanPedroGate;
	public MusicMan Music;
	public Shop Store;
	public ShopTrigger ShopMarker;
	public ShopIconDisable ShopIcon;
	public AreaTrigger GateTrigger;
	public QuestTrigger SanPedroTrigger;
	public QuestTrigger CargoTrigger;
	public QuestTrigger QuestCompTrigger;
	public QuestMessage QuestMsg;
	public QuestMessage CargoMsg;
	public QuestMessage RewardMsg;
	public Message MapMsg1;
	public Message ShopMsg;
	public Animation ThanksSpeech;
	public Animation HandoverSpeech;
	public Animation SuppliesSpeech;
	public Animation ReturnSpeech;
	public Transform SanPedro;
	public Transform Cargoship;
	public Transform Enemyship;
	public Transform ShopPos;
	public EnemyShipFrigate Enemy1;
	public EnemyShipScout Enemy2;
	public GameObject Quest3;

	public IEnumerator Start()
	{
		Joystick = GameObject.Find("Joystick").GetComponent<FloatingJoystick>();
		Cam = GameObject.Find("CameraPivot").GetComponent<ShipCamera>();
		Map = GameObject.Find("Map").GetComponent<MiniMap>();
		SanPedroGate = GameObject.Find("SanPedroGate").GetComponent<Gate>();
		Music = GameObject.Find("Music").GetComponent<MusicMan>();
		Store = GameObject.Find("Shop").GetComponent<Shop>();
		ShopMarker = GameObject.Find("ShopTrigger").GetComponent<ShopTrigger>();
		ShopIcon = GameObject.Find("ShopIcon").GetComponent<ShopIconDisable>();
		while(PlayerPrefs.GetString("Quest2") != "Active")
		{
			yield return null;
		}
		SanPedroGate.StartCoroutine(SanPedroGate.Close());
		SanPedroTrigger.enabled = true;
		Map.Objective = new Vector3(106, 11, -61);
		// GateTrigger is never enabled here, unlike the QuestTriggers. The gate opens the first
		// time its enter flag becomes true.
		while(!GateTrigger.enter)
		{
			yield return null;
		}
		SanPedroGate.StartCoroutine(SanPedroGate.Open());
		// The gate was closed a moment ago, so SanPedroTrigger can only be reached after
		// GateTrigger has opened it.
		while(!SanPedroTrigger.enter)
		{
			yield return null;
		}
		Joystick.Disable();
		Cam.target = SanPedro;
		yield return new WaitForSeconds(1);
		ThanksSpeech.Play("SpeechBubble");
		yield return new WaitForSeconds(4);
		QuestMsg.Open();
		while(!QuestMsg.Okay)
		{
			yield return null;
		}
		Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
		Joystick.enabled = true;
		Map.Objective = new Vector3(-22, 11, 71);
		// The map hint opens only when the player leaves the gate area after accepting the
		// briefing, which is also when the objective marker points at the cargo area.
		while(!GateTrigger.exit)
		{
			yield return null;
		}
		Joystick.Disable();
		MapMsg1.Open();
		while(!MapMsg1.Okay)
		{
			yield return null;
		}
		Joystick.enabled = true;
		CargoTrigger.enabled = true;
		while(!CargoTrigger.enter)
		{
			yield return null;
		}
		Joystick.Disable();
		Cam.target = Cargoship;
		yield return new WaitForSeconds(1);
		CargoMsg.Open();
		while(!CargoMsg.Okay)
		{
			yield return null;
		}
		Cam.target = Cargoship;
		Joystick.Disable();
		animation.Play("Encounter");
		yield return new WaitForSeconds(4);
		Music.StartCoroutine(Music.PlayEncounter());
		Cam.target = Enemyship;
		yield return new WaitForSeconds(1);
		HandoverSpeech.Play("SpeechBubble");
		yield return new WaitForSeconds(4);
		Cam.target = Cargoship;
		SuppliesSpeech.Play("SpeechBubble");
		yield return new WaitForSeconds(2);
		Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
		Joystick.enabled = true;
		Music.StartCoroutine(Music.PlayBattle());
		// The loop goes on while either ship still has Health above zero. Killing only the frigate
		// leaves the player in battle until the scout also reaches zero or below.
		while(Enemy1.Health > 0 || Enemy2.Health > 0)
		{
			yield return null;
		}
		// The battle music keeps playing for four seconds after the last kill before the
		// background track comes back.
		yield return new WaitForSeconds(4);
		Music.StartCoroutine(Music.PlayBackground());
		Joystick.Disable();
		Cam.target = Cargoship;
		yield return new WaitForSeconds(1);
		ReturnSpeech.Play("SpeechBubble");
		yield return new WaitForSeconds(3);
		animation.Play("Return");
		Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
		Joystick.enabled = true;
		Map.Objective = new Vector3(106, 11, -61);
		QuestCompTrigger.enabled = true;
		while(!QuestCompTrigger.enter)
		{
			yield return null;
		}
		Joystick.Disable();
		Music.QuestComplete();
		RewardMsg.Open();
		while(!RewardMsg.Okay)
		{
			yield return null;
		}
		// Coins are added only after the player confirms the reward dialog. For example, a balance
		// of 150 becomes 350.
		Store.Coins += 200;
		Joystick.enabled = true;
		yield return new WaitForSeconds(1);
		Cam.target = ShopPos;
		yield return new WaitForSeconds(0.5f);
		// ShopTrigger.Start hides the marker unless Quest2 is already "Comp", and that value is
		// only saved further down. Without this call the shop would stay hidden until the scene is
		// loaded again.
		ShopMarker.StartCoroutine(ShopMarker.Open());
		yield return new WaitForSeconds(0.5f);
		ShopMsg.Open();
		while(!ShopMsg.Okay)
		{
			yield return null;
		}
		ShopIcon.Enable();
		Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
		// On later loads the saved "Comp" value makes ShopTrigger.Start leave the shop marker
		// visible.
		PlayerPrefs.SetString("Quest2","Comp");
		PlayerPrefs.SetString("Quest3","Active");
		Instantiate(Quest3, Vector3.zero, Quaternion.identity);
		Destroy(gameObject);
	}
}
