/*
 * Scripts a three-stage boss fight as one coroutine that drives the camera, music, joystick and
 * the kraken and tentacle coroutines on a fixed timetable. Start fetches the joystick, camera and
 * music components from scene objects by name. Update keeps searching for the player by tag until
 * it is found, so both must have run before Fight reads Player. Fight moves through the Phase
 * string: each stage loop fires tentacle attacks around the player and then opens a window in
 * which the kraken can be hit. Only a hit, reported through KrakenCol.hit, moves the fight to the
 * next stage, and Defeat is set after the death sequence.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class KrakenBoss : MonoBehaviour
{
	public Kraken Kraken;
	public Tenticle Tenticle1;
	public Tenticle Tenticle2;
	public Tenticle Tenticle3;
	public Tenticle Tenticle4;
	public Transform Player;
	public Transform KrakenPos;
	public FloatingJoystick Joystick;
	public ShipCamera Cam;
	public QuestMessage QuestMsg;
	public KrakenCollision KrakenCol;
	public int Health = 3;
	public bool Defeat;
	public MusicMan Music;
	/// <summary>
	/// Holds the current stage name, which Fight compares with "Attack1", "Attack2" and "Attack3".
	/// Any other value skips every stage loop and runs the death sequence.
	/// </summary>
	public String Phase;
	public Transform CamAnim;
	
	public virtual void  Start()
	{
		Joystick = (FloatingJoystick)GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick));
		Cam = (ShipCamera)GameObject.Find("CameraPivot").GetComponent(typeof(ShipCamera));
		Music = (MusicMan)GameObject.Find("Music").GetComponent(typeof(MusicMan));
	}
	
	public virtual void  Update()
	{
		// Checks the raw reference, so the tag search runs only while the field has never been
		// assigned.
		if (object.ReferenceEquals(Player, null))
		{
			GameObject found = GameObject.FindWithTag("Player");
			if (found) Player = found.transform;
		}
	}
	
	public virtual IEnumerator  Fight()
	{
		// Music changes are started on the MusicMan object, so their fades run alongside this
		// coroutine instead of pausing it.
		Music.StartCoroutine(Music.PlayEncounter());
		Joystick.Disable();
		// The camera follows CamAnim for the opening shot and goes back to the player seven
		// seconds later.
		Cam.target = CamAnim;
		Kraken.StartCoroutine(Kraken.Encounter());
		yield return new WaitForSeconds(3);
		audio.Play();
		yield return new WaitForSeconds(4);
		Cam.target = Player;
		yield return new WaitForSeconds(1);
		QuestMsg.Open();
		// Checked once per frame, so the fight waits here until the quest message reports Okay.
		while (!QuestMsg.Okay)
		{
			yield return null;
		}
		Joystick.enabled = true;
		yield return new WaitForSeconds(1);
		Music.StartCoroutine(Music.PlayBattle());
		Phase = "Attack1";
		while (Phase == "Attack1")
		{
			// Targets are placed relative to the ship. With the player at the origin facing +z,
			// this one lands at (-6, 0, 3), five units ahead and shifted to the left.
			Tenticle1.StartCoroutine(Tenticle1.Attack(Player.position + new Vector3(- 6, 0, - 2) + Player.forward * 5));
			yield return new WaitForSeconds(0.5f);
			Tenticle2.StartCoroutine(Tenticle2.Attack(Player.position + new Vector3(2, 0, 4) + Player.forward * 5));
			yield return new WaitForSeconds(2);
			Tenticle3.StartCoroutine(Tenticle3.Attack(Player.position + new Vector3(- 6, 0, - 2) + Player.forward * 16));
			yield return new WaitForSeconds(0.5f);
			Tenticle4.StartCoroutine(Tenticle4.Attack(Player.position + new Vector3(2, 0, 4) + Player.forward * 16));
			yield return new WaitForSeconds(3);
			Kraken.StartCoroutine(Kraken.Roar());
			yield return new WaitForSeconds(1);
			// The camera turns to the kraken during its roar, then returns to the player just
			// before the hit window opens.
			Cam.target = KrakenPos;
			yield return new WaitForSeconds(3);
			Cam.target = Player;
			int Wait = 0;
			// The hit window is counted in frames, not seconds: 240 frames lasts four seconds at
			// 60 fps and longer when frames are slower.
			while (!KrakenCol.hit && Wait < 240)
			{
				Wait++;
				yield return null;
			}
			// A hit moves Phase on and clears the flag, so the next window starts fresh; without
			// the reset the next stage's window would close at once. On a miss the same stage
			// repeats after the dive.
			if (KrakenCol.hit)
			{
				audio.Play();
				Phase = "Attack2";
				KrakenCol.hit = false;
			}
			Kraken.StartCoroutine(Kraken.Dive());
			yield return new WaitForSeconds(2);
		}
		while (Phase == "Attack2")
		{
			// The second stage mirrors the offsets to the other side and aims further ahead, 16
			// and 20 units along the player's facing.
			Tenticle1.StartCoroutine(Tenticle1.Attack(Player.position + new Vector3(6, 0, 2) + Player.forward * 16));
			yield return new WaitForSeconds(0.5f);
			Tenticle2.StartCoroutine(Tenticle2.Attack(Player.position + new Vector3(- 2, 0, - 4) + Player.forward * 20));
			yield return new WaitForSeconds(2);
			Tenticle3.StartCoroutine(Tenticle3.Attack(Player.position + new Vector3(6, 0, 2) + Player.forward * 16));
			yield return new WaitForSeconds(0.5f);
			Tenticle4.StartCoroutine(Tenticle4.Attack(Player.position + new Vector3(- 8, 0, - 2) + Player.forward * 20));
			yield return new WaitForSeconds(3);
			Tenticle1.StartCoroutine(Tenticle1.Attack(Player.position + new Vector3(6, 0, 2) + Player.forward * 16));
			yield return new WaitForSeconds(0.5f);
			Tenticle2.StartCoroutine(Tenticle2.Attack(Player.position + new Vector3(- 2, 0, - 4) + Player.forward * 20));
			yield return new WaitForSeconds(3);
			Kraken.StartCoroutine(Kraken.Roar());
			yield return new WaitForSeconds(1);
			Cam.target = KrakenPos;
			yield return new WaitForSeconds(4);
			Cam.target = Player;
			int Wait2 = 0;
			while (!KrakenCol.hit && Wait2 < 240)
			{
				Wait2++;
				yield return null;
			}
			if (KrakenCol.hit)
			{
				audio.Play();
				Phase = "Attack3";
				KrakenCol.hit = false;
			}
			Kraken.StartCoroutine(Kraken.Dive());
			yield return new WaitForSeconds(2);
		}
		while (Phase == "Attack3")
		{
			// The third stage mixes strikes at the player's current spot, with no forward lead,
			// with far-ahead ones, and pauses four seconds between groups.
			Tenticle1.StartCoroutine(Tenticle1.Attack(Player.position + new Vector3(3, 0, 2)));
			yield return new WaitForSeconds(0.5f);
			Tenticle2.StartCoroutine(Tenticle2.Attack(Player.position + new Vector3(1, 0, 4) + Player.forward * 20));
			yield return new WaitForSeconds(0.5f);
			Tenticle3.StartCoroutine(Tenticle3.Attack(Player.position + new Vector3(- 3, 0, 2) + Player.forward * 20));
			yield return new WaitForSeconds(4);
			Tenticle4.StartCoroutine(Tenticle4.Attack(Player.position + new Vector3(1, 0, 4) + Player.forward * 16));
			yield return new WaitForSeconds(0.5f);
			Tenticle1.StartCoroutine(Tenticle1.Attack(Player.position + new Vector3(- 3, 0, 2) + Player.forward * 20));
			yield return new WaitForSeconds(0.5f);
			Tenticle2.StartCoroutine(Tenticle2.Attack(Player.position + new Vector3(1, 0, 4) + Player.forward * 16));
			yield return new WaitForSeconds(4);
			Tenticle3.StartCoroutine(Tenticle3.Attack(Player.position + new Vector3(- 3, 0, 2) + Player.forward * 20));
			yield return new WaitForSeconds(0.5f);
			Tenticle4.StartCoroutine(Tenticle4.Attack(Player.position + new Vector3(1, 0, 4) + Player.forward * 16));
			yield return new WaitForSeconds(0.5f);
			Tenticle1.StartCoroutine(Tenticle1.Attack(Player.position + new Vector3(3, 0, 2)));
			yield return new WaitForSeconds(3);
			Kraken.StartCoroutine(Kraken.Roar());
			yield return new WaitForSeconds(1);
			Cam.target = KrakenPos;
			yield return new WaitForSeconds(3);
			Cam.target = Player;
			int Wait3 = 0;
			while (!KrakenCol.hit && Wait3 < 240)
			{
				Wait3++;
				yield return null;
			}
			// After the final hit the kraken does not dive, so the death sequence follows at once;
			// a miss repeats this stage.
			if (KrakenCol.hit)
			{
				audio.Play();
				Phase = "Die";
				KrakenCol.hit = false;
			}
			else
			{
				Kraken.StartCoroutine(Kraken.Dive());
				yield return new WaitForSeconds(2);
			}
		}
		Cam.target = CamAnim;
		Kraken.Die();
		audio.Play();
		yield return new WaitForSeconds(4);
		// Defeat is raised only after the four-second death pause, and background music then
		// resumes.
		Defeat = true;
		Music.StartCoroutine(Music.PlayBackground());
	}
	
}
