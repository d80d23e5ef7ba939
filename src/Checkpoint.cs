/*
 * Marks a save checkpoint, matched by its number against the "Location" value stored in
 * PlayerPrefs. Start and each player entry move Fire above it, while FixedUpdate spins the border
 * and fades it out on the saved checkpoint and back in elsewhere.
 */
using UnityEngine;
using System.Collections;

public class Checkpoint : MonoBehaviour {

	public Vector3 location;
	public bool hit;
	public GameObject Border;
	public int CheckpointNum;
	public Color color;
	public Transform Fire;

	public Ticker MsgTicker;

	public void Start () {
		if(PlayerPrefs.GetInt("Location") == CheckpointNum){
			Fire.position = transform.position + transform.up * 7;
		}

	}
	public void FixedUpdate () {

		Border.transform.Rotate(Vector3.up * Time.deltaTime * 10);

		if(PlayerPrefs.GetInt("Location") == CheckpointNum){
			// Time.deltaTime in FixedUpdate is the fixed step, so with a 0.02 s step alpha moves
			// 20% of the way each step, e.g. 0.5 to 0.4.
			color.a = Mathf.Lerp(color.a, 0, Time.deltaTime * 10);
			Border.renderer.material.SetColor("_TintColor", color);
		}else{
			color.a = Mathf.Lerp(color.a, 0.5f, Time.deltaTime * 10);
			Border.renderer.material.SetColor("_TintColor", color);
		}

	}
	public IEnumerator OnTriggerEnter (Collider theCollision) {

		if(theCollision.gameObject.tag == "Player"){
			if(PlayerPrefs.GetInt("Location") != CheckpointNum){
				hit = true;
				MsgTicker.StartCoroutine(MsgTicker.Message("Game Saved", Color.yellow));
				Fire.position = transform.position + transform.up * 7;
				yield return null;
				// The coroutine resumes one frame later, so hit stays true for a single frame.
				hit = false;
			}
		}
	}
}
