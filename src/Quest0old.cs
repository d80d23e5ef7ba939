/*
 * Runs a scripted opening tutorial as a chain of coroutines. Start fades in a title text and an
 * okay prompt when the saved "CurrentQuest" is "Quest0" or empty. Update polls the okay button to
 * launch Intro, which moves the ship to a fixed point and shows welcome and navigation panels.
 * Update then polls NavArea to launch MinimapTutorial, which hands off to GotoLighthouse. The
 * sequence advances through shared flags such as button Hit fields and MinimapTutStart, and each
 * fade steps alpha a fixed amount per physics step, so its duration follows the fixed timestep.
 */
using UnityEngine;
using System.Collections;
public class Quest0old : MonoBehaviour
{
	
	public GUITexture Fade;
	public Renderer Text;
	public GUITexture Okay;
	public Button OkayButton;
	public AudioSource OceanSound;
	public AudioSource IntroMusic;
	public GameObject Player;
	public ShipControl Control;
	public ShipCamera FollowCam;
	public Animation GuiFadeIn;
	public GameObject Welcome;
	public GameObject NavTut;
	public GameObject MapTut;
	public Message SaveTut;
	public Message SanPedro;
	public GUITexture MessageOkay;
	public Button MessageOkayButton;
	public AreaTrigger NavArea;
	/// <summary>
	/// Set true at the end of Intro; Update clears it when it starts MinimapTutorial, so that
	/// tutorial runs once per raise.
	/// </summary>
	public bool MinimapTutStart;
	public Checkpoint lighthouse0;
	public  FloatingJoystick Joystick;
	
	
	
	 IEnumerator Start ()
	{
	    yield return null;
		if(PlayerPrefs.GetString("CurrentQuest") == "Quest0" || PlayerPrefs.GetString("CurrentQuest") == string.Empty)
		{
			// The overlay starts at half alpha; at 0.002 per fixed step it takes about 250 steps
			// to reach zero.
			Color fade = Fade.color; fade.a = 0.5f; Fade.color = fade;
			OceanSound.Play();
			yield return new WaitForSeconds(3);
			while (Fade.color.a > 0) {
				// fade out
				Color color = Fade.color;
				color.a -= 0.002f;
				Fade.color = color;
				yield return new WaitForFixedUpdate();
			}
			Fade.enabled = false;
			// Text alpha rises 0.005 per step, so from zero it is fully opaque after about 200
			// steps.
			while (Text.material.color.a < 1)
			{
				Color color = Text.material.color; color.a += 0.005f; Text.material.color = color;
				yield return new WaitForFixedUpdate();
			}
			Okay.enabled = true;
			while(Okay.color.a < 0.5f)
			{
				Color color = Okay.color; color.a += 0.01f; Okay.color = color;
				yield return new WaitForFixedUpdate();
			}
			// The button is enabled only once the prompt is half visible; Update watches its Hit
			// to start Intro.
			OkayButton.enabled = true;
		}
	    
		
	}
	 /// <summary>
	 /// Fades the map panel out, with its okay image fading twice as fast. It then frees the
	 /// joystick and waits for the lighthouse checkpoint. Next it shows the start point and the
	 /// save message, returns the camera to the ship clone, and shows the SanPedro message.
	 /// </summary>
	 IEnumerator GotoLighthouse()
	{
		while(MapTut.guiTexture.color.a > 0)
		{
			Color color = MapTut.guiTexture.color;
			color.a -= 0.02f;
			MapTut.guiTexture.color = color;
			MapTut.transform.localScale-= new Vector3(0.008f,0.008f,0);
			Color okayColor = MessageOkay.color; okayColor.a -= 0.04f; MessageOkay.color = okayColor;
			yield return new WaitForFixedUpdate();
		}
		    Joystick.enabled = true;
			MapTut.guiTexture.enabled = false;
	
			MessageOkay.enabled = false;
			
			// Polled every frame with no timeout, so the coroutine lives until the checkpoint
			// reports a hit.
			while(!lighthouse0.hit)
			{
				yield return null;
			}
			FollowCam.target = GameObject.Find("Startpoint").GetComponent(typeof(Transform)) as Transform;
			// The joystick stays disabled while both messages are up and is enabled again at the
			// end.
			Joystick.Disable ();
			SaveTut.Open ();
			while(!SaveTut.Okay)
			{
				yield return null;
			}
			yield return new WaitForSeconds(1);
			FollowCam.target = GameObject.Find("PlayerShip(Clone)").GetComponent(typeof(Transform)) as Transform;
			yield return new WaitForSeconds(1);
			SanPedro.Open ();
			while(!SanPedro.Okay)
			{
				yield return null;
			}
			Joystick.enabled = true;
	}
	
	 IEnumerator MinimapTutorial()
	{
		while(NavTut.guiTexture.color.a > 0)
		{
			Color color = NavTut.guiTexture.color;
			color.a -= 0.02f;
			NavTut.guiTexture.color = color;
			NavTut.transform.localScale-= new Vector3(0.008f,0.008f,0);
			yield return new WaitForFixedUpdate();
		}
		NavTut.guiTexture.enabled = false;
		yield return new WaitForSeconds(2);
		Joystick.Disable ();
		// Scale is reset so the grow loop ends at the same size each time; from zero alpha, 25
		// steps add 0.2 to x and y.
		MapTut.transform.localScale = new Vector3(0.4f,0.5f,1);
		MapTut.guiTexture.enabled = true;
		while(MapTut.guiTexture.color.a < 0.5f)
		{
			
			Color color = MapTut.guiTexture.color;
			color.a += 0.02f;
			MapTut.guiTexture.color = color;
			MapTut.transform.localScale +=new Vector3(0.008f,0.008f,0);
			yield return new WaitForFixedUpdate();
		}
		MessageOkay.enabled = true;
		
		while(MessageOkay.color.a < 0.5f)
		{
			Color color = MessageOkay.color; color.a += 0.02f; MessageOkay.color = color;
			yield return new WaitForFixedUpdate();
		}
		MessageOkayButton.enabled=true;
		while(!MessageOkayButton.Hit)
			yield return null;
		StartCoroutine(GotoLighthouse());
		MessageOkayButton.enabled = false;
	}
	
	 void Update () {
		
		// Clearing Hit and disabling the button in the same frame keeps Intro from starting twice.
		if(OkayButton.Hit)
		{	
			StartCoroutine(Intro());
			OkayButton.Hit = false;
			OkayButton.enabled = false;
		}
		if(NavArea.exit && MinimapTutStart)
		{
			StartCoroutine(MinimapTutorial());
			MinimapTutStart = false;
		}
		
		
	}
	
	 IEnumerator Intro()
			{
		IntroMusic.Play();
		yield return new WaitForSeconds(1);
		while (Okay.color.a > 0)
		{
			Color color = Okay.color; color.a -= 0.005f; Okay.color = color;
			yield return new WaitForFixedUpdate();
		}
		Okay.enabled = false;
		yield return new WaitForSeconds(1);
		animation.Play("Intro");
		// Volume drops 0.01 per step, so from 1 the sound is silent after about 100 steps.
		while(OceanSound.volume > 0)
		{
			OceanSound.volume -= 0.01f;
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(3);
		// For 390 fixed steps, the ship is turned toward the target and pushed forward while it is
		// more than 3 units away. Within that range no force is applied, but the loop still runs
		// its full count.
		for(int i = 0; i < 390; i++)
		{
			if(Vector3.Distance(Player.transform.position, new Vector3(40f,2.1f,-291f)) > 3.0f)
			{
				Player.transform.LookAt(new Vector3(40f,2.1f,-291f));
				Player.rigidbody.AddRelativeForce(Vector3.forward*4);
			}
			yield return new WaitForFixedUpdate();
		}
		FollowCam.enabled = true;
		Control.enabled = true;
		
		yield return new WaitForSeconds(1);
		GuiFadeIn.Play("GuiFadeIn");
		animation.Play("MinimapFadeIn");
		
		yield return new WaitForSeconds(1);
		
		
		Welcome.transform.localScale = new Vector3(0.3f,0.4f,1);
		Welcome.guiTexture.enabled = true;
		MessageOkay.enabled = true;
		// From zero, 25 steps bring Welcome to 0.5 alpha, while MessageOkay climbs at 0.04 to 1.0.
		// The fade-out loop below reverses both in the same 25 steps.
		while (Welcome.guiTexture.color.a < 0.5f)
		{
			Color color = Welcome.guiTexture.color; color.a += 0.02f; Welcome.guiTexture.color = color;
			Welcome.transform.localScale += new Vector3(0.008f,0.008f,0);
			
			Color okayColor = MessageOkay.color; okayColor.a += 0.04f; MessageOkay.color = okayColor;
			yield return new WaitForFixedUpdate();
		}
		MessageOkayButton.enabled=true;
		while(!MessageOkayButton.Hit)
		{
			yield return null;
		}
		while (Welcome.guiTexture.color.a > 0)
		{
			Color color = Welcome.guiTexture.color; color.a -= 0.02f; Welcome.guiTexture.color = color;
			Welcome.transform.localScale -= new Vector3(0.008f,0.008f,0);
			Color okayColor = MessageOkay.color; okayColor.a -= 0.04f; MessageOkay.color = okayColor;
			yield return new WaitForFixedUpdate();
		}
		Welcome.guiTexture.enabled=false;
		MessageOkay.enabled = false;
		NavTut.transform.localScale = new Vector3(0.4f,0.5f,1);
		NavTut.guiTexture.enabled=true;
		while (NavTut.guiTexture.color.a < 0.5f)
		{
			
			Color color = NavTut.guiTexture.color; color.a += 0.02f; NavTut.guiTexture.color = color;
			NavTut.transform.localScale += new Vector3(0.008f,0.008f,0);
			yield return new WaitForFixedUpdate();
		}
		Joystick.enabled = true;
		// Update starts the minimap tutorial once NavArea reports an exit.
		MinimapTutStart = true;
		
		
		
		
		
		
		
		
	}
}
