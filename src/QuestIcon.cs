/*
 * Shows a quest's icon on the world map and keeps it over Target on screen. Up to three stars are
 * shown, based on the state saved in PlayerPrefs under the Quest key. For quests in state Comp1 or
 * Comp2, a tap on the icon opens a dialog. Its Okay button spawns ReplayQuest and returns to the
 * world view; Cancel just closes it.
 */
using UnityEngine;

public class QuestIcon : MonoBehaviour {
	
	public Transform Target;

	public Transform Bstar;
	public Transform Sstar;
	public Transform Gstar;

	public Animation Dialog;

	public GUITexture Okay;
	public GUITexture Cancel;

	public GameObject ReplayQuest;

	public string Quest;

	public WorldMap Map;
	public Transform MapCam;

	public void Start () {

		// An inactive or never-saved quest hides the icon by zeroing its alpha.
		if(PlayerPrefs.GetString(Quest) == "Inactive" || PlayerPrefs.GetString(Quest) == string.Empty){
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0);
		}
		// Comp1 to Comp3 reveal one, two or three stars by setting them to 0.3 scale.
		if(PlayerPrefs.GetString(Quest) == "Comp1"){
			Bstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
		if(PlayerPrefs.GetString(Quest) == "Comp2"){
			Bstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			Sstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
		if(PlayerPrefs.GetString(Quest) == "Comp3"){
			Bstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			Sstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			Gstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
	}

	public void Update () {
		if(Target != null){
			var screenPos = Camera.main.WorldToScreenPoint(Target.position);
			var X = (screenPos.x/(Screen.width));
			transform.position = new Vector3(X, transform.position.y, transform.position.z);
			var Y = (screenPos.y/(Screen.height));
			transform.position = new Vector3(transform.position.x, Y, transform.position.z);
		}

		// Comp3 quests skip touch handling entirely, so they never open the replay dialog.
		if(PlayerPrefs.GetString(Quest) == "Comp1" || PlayerPrefs.GetString(Quest) == "Comp2"){

			if (Input.touchCount > 0) {
				var i = 0;
				// moved is reset every frame and set only by a touch earlier in this frame's list.
				// An ending touch therefore counts as a tap unless such a touch is moving now.
				var moved = false;
				Touch[] touches = Input.touches;
				var touchCount = touches.Length;
				while (i < touchCount) {
					var t = touches[i];
					
					if (t.phase == TouchPhase.Moved) {
						moved = true;
					}

					if (t.phase == TouchPhase.Ended) {
						if(!moved){
							if(guiTexture.HitTest(t.position)){
								Dialog.Play("DialogOpen");
							}
						}
					}
					if (t.phase == TouchPhase.Began) {
						if(Okay.HitTest(t.position)){

							//Reactivate Quest
							if(PlayerPrefs.GetString(Quest) == "Comp1"){
								// Both replayable states spawn ReplayQuest at the world origin.
								Instantiate(ReplayQuest, Vector3.zero, Quaternion.identity);
							}
							if(PlayerPrefs.GetString(Quest) == "Comp2"){
								Instantiate(ReplayQuest, Vector3.zero, Quaternion.identity);
							}

							Dialog.Play("DialogClose");
							Map.StartCoroutine(Map.ToWorld());
						}
					}
					if(t.phase == TouchPhase.Began){
						if(Cancel.HitTest(t.position)){
							Dialog.Play("DialogClose");
						}
					}

					++i;
				}
			}
		}
	}
	public void Bronze () {
		// Bronze also raises the icon to half alpha, making a hidden icon visible.
		guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0.5f);
		Bstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
	}
	public void Silver () {
		Sstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
	}
	public void Gold () {
		Gstar.localScale = new Vector3(0.3f, 0.3f, 0.3f);
	}
}
