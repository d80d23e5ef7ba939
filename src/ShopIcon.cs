/*
 * Opens the shop when this icon is tapped while the world map is in map mode and the shop is
 * closed. A touch that has already moved in the same frame does not count as a tap.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class ShopIcon : MonoBehaviour
{
	public Shop Store;
	public WorldMap Map;
	
	public void  Update (){
		bool Moving = false;
		
		// Touch
		if (Input.touchCount>0){
			foreach (Touch touch in Input.touches){
				if (touch.phase == TouchPhase.Moved){
					Moving = true;
				}
				
				if (touch.phase == TouchPhase.Ended & Moving == false){

					//On click & isn't already open
					if(guiTexture.HitTest(touch.position) & Map.MapMode & Store.Mode=="Closed"){
							Store.StartCoroutine( Store.OpenShop() );
							Store.FromMap = true;
					}
				}
			}
		}
	}
}
