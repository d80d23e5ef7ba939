/*
 * Crossfades between music tracks by fading out whichever source CurrentMusic names and then
 * starting the requested one. Each Play method is a coroutine: it compares CurrentMusic with the
 * other track names and lowers the matching source by FadeSpeed on each resume until it reaches
 * zero. It then sets the new source's volume, records the track's name and calls Play. Silence,
 * Dim and UnDim use the same name lookup but only change volume, leaving CurrentMusic as it was.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class MusicMan : MonoBehaviour
{
	public AudioSource Intro;
	public AudioSource Background;
	public AudioSource Encounter;
	public AudioSource Battle;
	public AudioSource Drums;
	/// <summary>
	/// Name of the last track started. The methods below compare it with "Intro", "Background",
	/// "Encounter" and "Battle", and any other value means no track is faded first.
	/// </summary>
	public String CurrentMusic;
	/// <summary>
	/// Volume change per step. With FadeSpeed 0.05, a full fade from 1 takes 20 steps.
	/// </summary>
	public float FadeSpeed;
	
	public virtual IEnumerator  PlayIntro()
	{
		// PlayIntro has no branch for Intro itself, so starting the intro while it already plays
		// skips the fade and restarts it at full volume.
		if (CurrentMusic == "Background")
		{
			while (Background.volume > 0)
			{
				Background.volume -= FadeSpeed;
				// Each yield pauses the coroutine, so the fade is spread over many resumes instead
				// of happening all at once.
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Encounter")
		{
			while (Encounter.volume > 0)
			{
				Encounter.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Battle")
		{
			while (Battle.volume > 0)
			{
				Battle.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		// Volume is reset to 1 because an earlier fade, Silence or Dim may have left this source
		// lower.
		Intro.volume = 1;
		CurrentMusic = "Intro";
		Intro.Play();
	}
	
	public virtual IEnumerator  PlayBackground()
	{
		if (CurrentMusic == "Intro")
		{
			while (Intro.volume > 0)
			{
				Intro.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Encounter")
		{
			while (Encounter.volume > 0)
			{
				Encounter.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Battle")
		{
			while (Battle.volume > 0)
			{
				Battle.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		Background.volume = 1;
		CurrentMusic = "Background";
		Background.Play();
	}
	
	public virtual IEnumerator  PlayEncounter()
	{
		if (CurrentMusic == "Intro")
		{
			while (Intro.volume > 0)
			{
				Intro.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Background")
		{
			while (Background.volume > 0)
			{
				Background.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Battle")
		{
			while (Battle.volume > 0)
			{
				Battle.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		Encounter.volume = 1;
		CurrentMusic = "Encounter";
		Encounter.Play();
	}
	
	public virtual IEnumerator  PlayBattle()
	{
		if (CurrentMusic == "Intro")
		{
			while (Intro.volume > 0)
			{
				Intro.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Background")
		{
			while (Background.volume > 0)
			{
				Background.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Encounter")
		{
			while (Encounter.volume > 0)
			{
				Encounter.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		// Battle starts at half volume, while the other tracks start at 1.
		Battle.volume = 0.5f;
		CurrentMusic = "Battle";
		Battle.Play();
	}
	
	/// <summary>
	/// Silence fades the current track out but keeps its name. A later Play call therefore finds
	/// that source already at zero and moves on without waiting.
	/// </summary>
	public virtual IEnumerator  Silence()
	{
		if (CurrentMusic == "Intro")
		{
			while (Intro.volume > 0)
			{
				Intro.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Background")
		{
			while (Background.volume > 0)
			{
				Background.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Encounter")
		{
			while (Encounter.volume > 0)
			{
				Encounter.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Battle")
		{
			while (Battle.volume > 0)
			{
				Battle.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
	}
	
	/// <summary>
	/// Dim stops once the volume is at 0.2 or below. With FadeSpeed 0.05 and a start of 1, that
	/// takes about 16 steps.
	/// </summary>
	public virtual IEnumerator  Dim()
	{
		if (CurrentMusic == "Intro")
		{
			while (Intro.volume > 0.2f)
			{
				Intro.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Background")
		{
			while (Background.volume > 0.2f)
			{
				Background.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Encounter")
		{
			while (Encounter.volume > 0.2f)
			{
				Encounter.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Battle")
		{
			while (Battle.volume > 0.2f)
			{
				Battle.volume -= FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
	}
	
	/// <summary>
	/// UnDim raises the current track until it reaches 1, whatever level it started from, including
	/// a Battle track started at 0.5.
	/// </summary>
	public virtual IEnumerator  UnDim()
	{
		if (CurrentMusic == "Intro")
		{
			while (Intro.volume < 1)
			{
				Intro.volume += FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Background")
		{
			while (Background.volume < 1)
			{
				Background.volume += FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Encounter")
		{
			while (Encounter.volume < 1)
			{
				Encounter.volume += FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
		if (CurrentMusic == "Battle")
		{
			while (Battle.volume < 1)
			{
				Battle.volume += FadeSpeed;
				yield return typeof(WaitForFixedUpdate);
			}
		}
	}
	
	public virtual void  QuestComplete()
	{
		// Plays the drums source by itself, without changing CurrentMusic or fading anything.
		Drums.Play();
	}
	
}
