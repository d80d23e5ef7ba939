/*
 * Marks this chest's PlayerPrefs key as Found when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

[System.Serializable]

public class Treasure : MonoBehaviour {
	
public string SaveString;

    public void OnTriggerEnter(Collider theCollision) {
            if (theCollision.gameObject.tag == "Player") {
				PlayerPrefs.SetString(SaveString,"Found");
			}
	}
}
