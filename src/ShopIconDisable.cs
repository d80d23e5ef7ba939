/*
 * Hides the shop icon's texture and component until Quest2 is saved as Comp; Enable shows both
 * again.
 */
using UnityEngine;
 
 [System.Serializable]
 public class ShopIconDisable : MonoBehaviour {
 	
 	public ShopIcon Icon;
 	
 	public virtual void Start() {
	    if (PlayerPrefs.GetString("Quest2") != "Comp") {
	    	guiTexture.enabled = false;
	    	Icon.enabled = false;
	    }
	}
	
	public virtual void Enable() {
		guiTexture.enabled = true;
		Icon.enabled = true;
	}
}
