/*
 * Pressing space swings two gate halves in opposite directions. A coroutine turns each half 3
 * degrees per fixed update and records the final state in Opened.
 */
using UnityEngine;
using System.Collections;

public class Gate : MonoBehaviour {

	public Transform Gate1;
	public Transform Gate2;

	public bool Opened;

	void Update () {

		if(Input.GetKeyDown("space")){
			if(!Opened){
				StartCoroutine(Open());
			}
		}
		if(Input.GetKeyDown("space")){
			if(Opened){
				StartCoroutine(Close());
			}
		}
	}
	public IEnumerator Open () {

		// From 270 degrees this loop runs 37 steps and stops at 159; Close then climbs 37 steps
		// back to exactly 270.
		while(Gate1.localEulerAngles.y > 160){

			Gate1.localEulerAngles = new Vector3(Gate1.localEulerAngles.x, Gate1.localEulerAngles.y - 3, Gate1.localEulerAngles.z);
			Gate2.localEulerAngles = new Vector3(Gate2.localEulerAngles.x, Gate2.localEulerAngles.y + 3, Gate2.localEulerAngles.z);

			yield return new WaitForFixedUpdate();
		}
		Opened = true;
	}
	public IEnumerator Close () {
		
		while(Gate1.localEulerAngles.y < 270){
			
			Gate1.localEulerAngles = new Vector3(Gate1.localEulerAngles.x, Gate1.localEulerAngles.y + 3, Gate1.localEulerAngles.z);
			Gate2.localEulerAngles = new Vector3(Gate2.localEulerAngles.x, Gate2.localEulerAngles.y - 3, Gate2.localEulerAngles.z);
			
			yield return new WaitForFixedUpdate();
		}
		Opened = false;
	}
}
