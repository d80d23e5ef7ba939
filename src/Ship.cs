/*
 * Drives one ship entry in the shop: its purchased state, its highlight and its buy flow.
 * Ownership comes from the saved "CurrentShip" value, which marks every ship numbered at or below
 * it as owned. Only the entry whose ShipNum equals Shop.CurrentShip reacts to Buy and Okay taps.
 * Buy opens either the confirm dialog or the not-enough-money panel, each shown at alpha 0.5 and
 * hidden at alpha 0. Okay on the confirm dialog pays, saves the choice and swaps the player object
 * for this entry's Spawn prefab.
 */
using UnityEngine;

[System.Serializable]
public class Ship : MonoBehaviour
{
	public Shop Shop;
	
	public GUITexture ShipInfo; //Supporting Text
	public GUITexture Buy;
	public GUITexture Cost;
	public GUITexture ShipIcon;
	
	public int ShipNum;
	public bool Purchased = false;
	public int Price;
	
	//Ask 
	public GUITexture Dialog;
	public GUITexture Okay;
	public GUITexture Cancel;
	
	// Not enough money
	public GUITexture MoneyDialog;
    public GUITexture MoneyOkay;
	public string Mode;

	//Set Active
	public Texture2D PurchasedTexture;
	public GameObject Spawn;
	
	//Upgrade Values
	public int MaxHealth;
	public int MaxAmmo;

	public void  FixedUpdate (){
		//Set if Purchased
		if(PlayerPrefs.GetInt("CurrentShip")>ShipNum-1){
			Purchased = true;
		}
		
		// Purchased
		if(Purchased == true){
			Buy.enabled = false;
			Cost.texture = PurchasedTexture;
		}
		
		Vector3 pos;
		
		//Fade showing which is active
		if (Shop.CurrentShip == ShipNum){
			ShipInfo.color = new Color(ShipInfo.color.r, ShipInfo.color.g, ShipInfo.color.b, Mathf.Lerp(ShipInfo.color.a, 0.5f, Time.deltaTime * 20));
			Buy.color = new Color(Buy.color.r, Buy.color.g, Buy.color.b, Mathf.Lerp(Buy.color.a, 0.5f, Time.deltaTime * 20));
			Cost.color = new Color(Cost.color.r, Cost.color.g, Cost.color.b, Mathf.Lerp(Cost.color.a, 0.5f, Time.deltaTime * 20));
			ShipIcon.color = new Color(ShipIcon.color.r, ShipIcon.color.g, ShipIcon.color.b, Mathf.Lerp(ShipIcon.color.a, 0.5f, Time.deltaTime * 20));
		}else{
			ShipInfo.color = new Color(ShipInfo.color.r, ShipInfo.color.g, ShipInfo.color.b, Mathf.Lerp(ShipInfo.color.a, 0.1f, Time.deltaTime * 20));
			Buy.color = new Color(Buy.color.r, Buy.color.g, Buy.color.b, Mathf.Lerp(Buy.color.a, 0.1f, Time.deltaTime * 20));
			Cost.color = new Color(Cost.color.r, Cost.color.g, Cost.color.b, Mathf.Lerp(Cost.color.a, 0.1f, Time.deltaTime * 20));
			ShipIcon.color = new Color(ShipIcon.color.r, ShipIcon.color.g, ShipIcon.color.b, Mathf.Lerp(ShipIcon.color.a, 0.1f, Time.deltaTime * 20));
		}
		
		//Touch
		if (Input.touchCount>0){
  	      	foreach (Touch touch in Input.touches) {
  	      		
  	      		//Dialog Confirm
				if(Purchased == false && Shop.CurrentShip == ShipNum){
					// Price>Coins here and Price<Coins+1 below split every tap on Buy. A price of
					// 500 with 499 coins shows the money panel; with 500 coins it shows the
					// confirm dialog.
					if(Buy.HitTest(touch.position) & Price>Shop.Coins){
						//No Money Dialog
						MoneyDialog.color = new Color(MoneyDialog.color.r, MoneyDialog.color.g, MoneyDialog.color.b, 0.5f);
		                MoneyOkay.color = new Color(MoneyOkay.color.r, MoneyOkay.color.g, MoneyOkay.color.b, 0.5f);
					}
				}
				
				//No Money Dialog
				if(Shop.CurrentShip == ShipNum){
					if(MoneyDialog.color.a == 0.5f & MoneyOkay.HitTest(touch.position)){
						MoneyDialog.color = new Color(MoneyDialog.color.r, MoneyDialog.color.g, MoneyDialog.color.b, 0);
		                MoneyOkay.color = new Color(MoneyOkay.color.r, MoneyOkay.color.g, MoneyOkay.color.b, 0);
					}
				}  
				
				if(Purchased == false && Shop.CurrentShip == ShipNum){  	      		
					if(Buy.HitTest(touch.position) & Price<Shop.Coins+1){
						Dialog.color = new Color(Dialog.color.r, Dialog.color.g, Dialog.color.b, 0.5f);
						Okay.color = new Color(Okay.color.r, Okay.color.g, Okay.color.b, 0.5f);
						Cancel.color = new Color(Cancel.color.r, Cancel.color.g, Cancel.color.b, 0.5f);
					}
				}
				
				//Buy
				if (Shop.CurrentShip == ShipNum){
					// The dialog's alpha stands for its open state, so Okay only buys after Buy
					// has raised it to exactly 0.5.
					if(Dialog.color.a == 0.5f & Okay.HitTest(touch.position)){
						Purchased = true;
						
						Dialog.color = new Color(Dialog.color.r, Dialog.color.g, Dialog.color.b, 0);
						Okay.color = new Color(Okay.color.r, Okay.color.g, Okay.color.b, 0);
						Cancel.color = new Color(Cancel.color.r, Cancel.color.g, Cancel.color.b, 0);
						
						Shop.Coins = Shop.Coins-Price;
						
						PlayerPrefs.SetInt("CurrentShip", ShipNum);
						
						//Get Position From exsisting Ship
						pos = GameObject.FindWithTag("Player").transform.position;
						
						//Destroy Player
						Destroy(GameObject.FindWithTag("Player"));
						
						//Spawn New Player
						Instantiate(Spawn, pos, Quaternion.identity);
					}
				}
        	    if(Dialog.color.a == 0.5f & Cancel.HitTest(touch.position)){
					Dialog.color = new Color(Dialog.color.r, Dialog.color.g, Dialog.color.b, 0);
					Okay.color = new Color(Okay.color.r, Okay.color.g, Okay.color.b, 0);
					Cancel.color = new Color(Cancel.color.r, Cancel.color.g, Cancel.color.b, 0);
				}   
        	}
        }
	}
}
