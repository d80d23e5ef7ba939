/*
 * Runs a scripted sea quest as one coroutine. It finds shared scene objects by name, waits until
 * PlayerPrefs marks "Quest1" as "Active", and then plays a fixed sequence of triggers, camera
 * cuts, speech bubbles, dialogs and a fight. Each wait polls a flag on another component once per
 * frame. At the end it saves Quest1 as "Comp" and Quest2 as "Active", spawns the Quest2 prefab and
 * destroys itself. RamirezFire is a separate public method that only plays a sound and spawns
 * cannonballs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Quest1 : MonoBehaviour
{
	public FloatingJoystick Joystick;
	public ShipCamera Cam;
	public MiniMap Map;
	public MusicMan Music;
	public QuestTrigger QuestTrigger;
	public QuestTrigger QuestCompTrigger;
	public QuestMessage QuestMsg;
	public Message CombatMsg;
	public Message ReturnMsg;
	public QuestMessage QuestCompMsg;
	public Animation AttackSpeech;
	public Animation HelpSpeech;
	public Animation EscapeSpeech;
	public RamirezDestroyer Ramirez;
	public AudioSource RamirezAudio;
	public Transform SanPedro;
	public Transform RamirezTrans;
	public Rigidbody CannonBall;
	public Transform FrontCannonA;
	public Transform FrontCannonB;
	public Transform PlayerAnim;
	public SphereCollider Lighthouse;
	public Gate SanPedroGate;
	public GameObject Quest2;

	public IEnumerator Start()
	{
		// These lookups overwrite whatever was assigned in the inspector, so objects with these
		// exact names must exist in the scene when Start runs.
		Joystick = GameObject.Find("Joystick").GetComponent<FloatingJoystick>();
		Cam = GameObject.Find("CameraPivot").GetComponent<ShipCamera>();
		Map = GameObject.Find("Map").GetComponent<MiniMap>();
		Lighthouse = GameObject.Find("SavePoint2").GetComponent<SphereCollider>();
		SanPedroGate = GameObject.Find("SanPedroGate").GetComponent<Gate>();
		Music = GameObject.Find("Music").GetComponent<MusicMan>();
		// If the key is "Comp" or was never set, the coroutine stays in this loop for good and
		// nothing below runs.
		while(PlayerPrefs.GetString("Quest1") != "Active")
		{
			yield return null;
		}
		SanPedroGate.StartCoroutine(SanPedroGate.Close());
		// The save point stays off for the whole quest and is turned back on only after the fight.
		Lighthouse.enabled = false;
		Map.Objective = new Vector3(106, 11, -61);
		QuestTrigger.enabled = true;
		while(!QuestTrigger.enter)
		{
			yield return null;
		}
		Music.StartCoroutine(Music.PlayEncounter());
		Joystick.Disable();
		Cam.target = RamirezTrans;
		yield return new WaitForSeconds(1);
		animation.Play("Quest1Start");
		yield return new WaitForSeconds(3);
		AttackSpeech.Play("SpeechBubble");
		yield return new WaitForSeconds(3);
		Cam.target = SanPedro;
		HelpSpeech.Play("SpeechBubble");
		yield return new WaitForSeconds(2);
		Cam.target = RamirezTrans;
		yield return new WaitForSeconds(1);
		QuestMsg.Open();
		while(!QuestMsg.Okay)
		{
			yield return null;
		}
		// This needs an object tagged Player. The camera is handed back to the player before each
		// dialog or control phase.
		Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
		yield return new WaitForSeconds(1);
		CombatMsg.Open();
		while(!CombatMsg.Okay)
		{
			yield return null;
		}
		Music.StartCoroutine(Music.PlayBattle());
		Ramirez.enabled = true;
		Joystick.enabled = true;
		// The fight ends once Health reaches 10 or lower, not zero, so Ramirez is switched to
		// escape instead of being destroyed.
		while(Ramirez.Health > 10)
		{
			yield return null;
		}
		Joystick.Disable();
		Cam.target = RamirezTrans;
		yield return new WaitForSeconds(1);
		EscapeSpeech.Play("SpeechBubble");
		Ramirez.escape = true;
		Music.StartCoroutine(Music.Silence());
		yield return new WaitForSeconds(3);
		Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
		yield return new WaitForSeconds(1);
		ReturnMsg.Open();
		while(!ReturnMsg.Okay)
		{
			yield return null;
		}
		Joystick.enabled = true;
		Music.StartCoroutine(Music.PlayBackground());
		Lighthouse.enabled = true;
		SanPedroGate.StartCoroutine(SanPedroGate.Open());
		// Progress is saved before Quest2 is spawned, so Quest2's own wait loop finds "Active" on
		// its first frame.
		PlayerPrefs.SetString("Quest1","Comp");
		PlayerPrefs.SetString("Quest2","Active");
		Instantiate(Quest2, Vector3.zero, Quaternion.identity);
		// Destroying this object also stops this coroutine, so nothing may follow this line.
		Destroy(gameObject);
	}

	public void RamirezFire()
	{
		RamirezAudio.Play();
		// Each ball spawns one unit ahead of its cannon along that cannon's forward axis and takes
		// the cannon's rotation.
		Instantiate(CannonBall, FrontCannonA.position + FrontCannonA.forward, FrontCannonA.rotation);
		Instantiate(CannonBall, FrontCannonB.position + FrontCannonB.forward, FrontCannonB.rotation);
	}
}
