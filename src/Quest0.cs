/*
 * Runs a one-time scripted opening sequence as a coroutine. It finds scene objects by name, then,
 * only if no "Quest0" value is stored, plays the intro, hands control to the player and waits on
 * each button, message or trigger flag in turn by polling once per frame. At the end it records
 * progress in PlayerPrefs, spawns Quest1 and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Quest0 : MonoBehaviour
{
	public MiniMap Map;
	public ShipCamera Cam;
	public Gui Hud;
	public FloatingJoystick Joystick;
	public MusicMan Music;
	public AudioSource OceanSound;
	public Button StartButton;
	public Animation NavMsg;
	public Message WelcomeMsg;
	public Message MapMsg;
	public Message SaveMsg;
	public Message SanPedroMsg;
	public Transform CamTarget;
	public Transform PlayerAnim;
	public AreaTrigger NavArea;
	public QuestTrigger QuestTrigger;
	public GameObject Quest1;

	public virtual IEnumerator Start()
	{
		Joystick = (FloatingJoystick)GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick));
		Cam = (ShipCamera)GameObject.Find("CameraPivot").GetComponent(typeof(ShipCamera));
		Map = (MiniMap)GameObject.Find("Map").GetComponent(typeof(MiniMap));
		Hud = (Gui)GameObject.Find("GUI").GetComponent(typeof(Gui));
		Music = (MusicMan)GameObject.Find("Music").GetComponent(typeof(MusicMan));
		// GetString returns its default when the key is missing, so the sequence runs only before
		// progress is saved at the end.
		if (PlayerPrefs.GetString("Quest0") == string.Empty)
		{
			Map.Objective = new Vector3(68f, 11f, -196f);
			Hud.Disable();
			Joystick.Disable();
			Cam.target = CamTarget;
			((ShipControl)GameObject.FindWithTag("Player").GetComponent(typeof(ShipControl))).AnimationTarget = PlayerAnim;
			((ShipControl)GameObject.FindWithTag("Player").GetComponent(typeof(ShipControl))).Animate = true;
			OceanSound.Play();
			animation.Play("PreIntro");
			while (!StartButton.Hit)
			{
				yield return null;
			}
			Music.StartCoroutine(Music.PlayIntro());
			animation.Play("Intro");
			// Waits the full length of the Intro clip before handing the camera back to the player
			// ship.
			yield return new WaitForSeconds(animation["Intro"].length);
			Cam.target = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
			Hud.FadeIn();
			WelcomeMsg.Open();
			while (!WelcomeMsg.Okay)
			{
				yield return null;
			}
			NavMsg.Play("MessageOpen");
			Joystick.enabled = true;
			((ShipControl)GameObject.FindWithTag("Player").GetComponent(typeof(ShipControl))).Animate = false;
			while (!NavArea.exit)
			{
				yield return null;
			}
			NavMsg.Play("MessageClose");
			yield return new WaitForSeconds(2f);
			Joystick.Disable();
			MapMsg.Open();
			while (!MapMsg.Okay)
			{
				yield return null;
			}
			Joystick.enabled = true;
			// enter stays true only briefly, so this loop depends on catching it within that
			// window.
			while (!QuestTrigger.enter)
			{
				yield return null;
			}
			Cam.target = (Transform)GameObject.Find("SavePoint1").GetComponent(typeof(Transform));
			Joystick.Disable();
			SaveMsg.Open();
			while (!SaveMsg.Okay)
			{
				yield return null;
			}
			yield return new WaitForSeconds(1f);
			Cam.target = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
			yield return new WaitForSeconds(1f);
			SanPedroMsg.Open();
			while (!SanPedroMsg.Okay)
			{
				yield return null;
			}
			Joystick.enabled = true;
			// Saving these values makes the check at the top skip the sequence on later loads.
			PlayerPrefs.SetString("Quest0", "Comp");
			PlayerPrefs.SetString("Quest1", "Active");
			Instantiate(Quest1, Vector3.zero, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
