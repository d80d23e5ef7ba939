/*
 * Runs a pause menu as a string state machine on MenuMode, with the states "Closed", "Opening",
 * "Open", "Credits" and "New". Update reads only the first touch and acts on taps that begin on
 * the buttons valid for the current mode. Opening dims the music, disables the minimap and freezes
 * time, and closing reverses each step. Credits and New swap this object's texture and return to
 * Open through GoBack.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu : MonoBehaviour
{
	
	public GUITexture Pause;
	public GUITexture Resume;
	public GUITexture New1;
	public GUITexture New2;
	public GUITexture Exit;
	public GUITexture Credits;
	public GUITexture Back;
	public string MenuMode = "Closed";
	public MusicMan Music;
	public Texture MenuTex;
	public Texture CreditsTex;
	public Texture NewgameTex;
	public MiniMap Map;
	
	public virtual void Update ()
	{
		Touch touch;
		if (Input.touchCount > 0) {
			touch = Input.touches[0];
			if ((this.MenuMode == "Closed") && (touch.phase == TouchPhase.Began) && Pause.HitTest(touch.position)) {
				StartCoroutine(OpenMenu());
			}
			if (this.MenuMode == "Open") {
				if ((touch.phase == TouchPhase.Began) && Pause.HitTest(touch.position)) {
					CloseMenu();
				}
				if ((touch.phase == TouchPhase.Began) && Resume.HitTest(touch.position)) {
					CloseMenu();
				}
				if ((touch.phase == TouchPhase.Began) && New1.HitTest(touch.position)) {
					// NewMenu and CreditsMenu change MenuMode only a frame later, so the tap that
					// opened them is not also tested against New2 or Back further down this same
					// Update.
					StartCoroutine(NewMenu());
				}
				if ((touch.phase == TouchPhase.Began) && Credits.HitTest(touch.position)) {
					StartCoroutine(CreditsMenu());
				}
				
				if ((touch.phase == TouchPhase.Began) && Exit.HitTest(touch.position)) {
					ExitGame();
				}
			}
			
			if (this.MenuMode == "Credits") {
				
				if ((touch.phase == TouchPhase.Began) && Back.HitTest(touch.position)) {
					GoBack();
				}
			}
			
			
			if (this.MenuMode == "New") {
				
				if ((touch.phase == TouchPhase.Began) && New2.HitTest(touch.position)) {
					New();
				}
				
				if ((touch.phase == TouchPhase.Began) && Back.HitTest(touch.position)) {
					GoBack();
				}
			}
		}
	}
	
	public IEnumerator OpenMenu()
	{
		// Leaving "Closed" at once keeps a second pause tap from starting a second opening.
		MenuMode = "Opening";
		animation.Play("FadeIn");
		Music.StartCoroutine(Music.Dim());
		yield return new WaitForSeconds(0.2f); 
		Map.enabled = false;
		yield return new WaitForSeconds(0.3f); 
		MenuMode = "Open";
		// Time is frozen only after the waits, because WaitForSeconds uses scaled time and would
		// never finish at a time scale of zero.
		Time.timeScale = 0;
	}
	
	public virtual void CloseMenu ()
	{
		Time.timeScale = 1;
		animation.Play("FadeOut");
		MenuMode = "Closed";
		Music.StartCoroutine(Music.UnDim());
		Map.enabled = true;
	}
	
	public virtual void ExitGame ()
	{
		Application.Quit();
	}
	
	public IEnumerator CreditsMenu()
	{
		this.guiTexture.texture = this.CreditsTex;
		yield return null; 
		MenuMode = "Credits";
	}
	
	public IEnumerator NewMenu()
	{
		this.guiTexture.texture = this.NewgameTex;
		yield return null; 
		MenuMode = "New";
	}
	
	public virtual void New ()
	{
		// The time scale is reset before reloading because this is reached while the open menu has
		// frozen time.
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(0);
	}
	
	public virtual void GoBack ()
	{
		MenuMode = "Open";
		this.guiTexture.texture = this.MenuTex;
	}
}
