using UnityEngine;

[System.Serializable()]
public class CoinCount : MonoBehaviour {

	/// <summary>
	/// Count runs toward the real gold total by Increment each step, coloured up, down or normal.
	/// </summary>
	public Shop Gold;
	public int Count;
	public int Increment;
	public Color PosColor;
	public Color NegColor;
	public Color NormColor;
	// Use this for initialization
	public void Start () {
		Count = Gold.Coins;
	}
	// Update is called once per frame
	public void FixedUpdate () {
		if(Count < Gold.Coins){
			guiText.material.color = PosColor;
			// The last step stops at the total, so any Increment ends on it.
			Count = Mathf.Min(Count + Increment, Gold.Coins);
		}
		if(Count > Gold.Coins){
			guiText.material.color = NegColor;
			Count = Mathf.Max(Count - Increment, Gold.Coins);
		}
		if(Count == Gold.Coins){
			guiText.material.color = NormColor;
		}
		guiText.text = Count.ToString() + "g";
	}
}
