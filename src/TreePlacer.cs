using UnityEngine;

[System.Serializable]
public class TreePlacer : MonoBehaviour {

	// Use this for initialization
	public void  Start (){
	}

	public void  Update (){
		
	}
}
