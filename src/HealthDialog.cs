/*
 * Shows health and ammo as current/maximum text each frame and runs a touch dialog that refills
 * both for 200 coins. Open and Close show or hide the dialog by setting the alpha of this object's
 * texture and its Okay and Cancel buttons to 0.5 or 0, and those two buttons respond only while
 * Mode reads "Open".
 */
using UnityEngine;

[System.Serializable]
public class HealthDialog : MonoBehaviour
{
	//Player Stats
	public GUIText HealthText;
	public GUIText AmmoText;
	public ShipControl Player;
	public Cannons PlayerCannons;
	public Shop Shop;
	
	//Buttons
	public GUITexture Okay;
	public GUITexture Cancel;
	public string Mode = "Closed";
	
	// Not enough money
	public GUITexture MoneyDialog;
    public GUITexture MoneyOkay;

	public void  Update (){
		// The references are looked up again by the "Player" tag whenever they are missing. With
		// no tagged object the frame is skipped before any text is written.
		if(Player == null){
			GameObject found = GameObject.FindWithTag("Player");
			if(found == null) return;
			Player = (ShipControl)found.GetComponent(typeof(ShipControl));  
			PlayerCannons = (Cannons)found.GetComponent(typeof(Cannons));  
		}
		
		//Display Values
		HealthText.text = Player.Health.ToString() + "/"+ Player.MaxHealth.ToString();
		AmmoText.text = PlayerCannons.Ammo.ToString() + "/"+ PlayerCannons.MaxAmmo.ToString();
		
		// Buttons
		if (Input.touchCount>0){
  	      	foreach (Touch touch in Input.touches) {
				// Coins>199 means at least 200. Close runs before the next check, so Mode is no
				// longer "Open" and a tap that just spent coins (e.g. 250 down to 50) does not
				// also raise the money panel.
				if(Mode == "Open" & Okay.HitTest(touch.position) & Shop.Coins>199 ){
					Player.Health = Player.MaxHealth;
					PlayerCannons.Ammo = PlayerCannons.MaxAmmo;
					Shop.Coins = Shop.Coins-200;
					Close();
				}

				if(Mode == "Open" & Okay.HitTest(touch.position) & Shop.Coins<200 ){
					//No Money Dialog
					Close();

					// The money panel counts as visible only while its alpha is exactly 0.5, which
					// the check below relies on.
					MoneyDialog.color = new Color(MoneyDialog.color.r, MoneyDialog.color.g, MoneyDialog.color.b, 0.5f);
	                MoneyOkay.color = new Color(MoneyOkay.color.r, MoneyOkay.color.g, MoneyOkay.color.b, 0.5f);
				}
			
				if(MoneyDialog.color.a == 0.5f & MoneyOkay.HitTest(touch.position)){
					MoneyDialog.color = new Color(MoneyDialog.color.r, MoneyDialog.color.g, MoneyDialog.color.b, 0);
	                MoneyOkay.color = new Color(MoneyOkay.color.r, MoneyOkay.color.g, MoneyOkay.color.b, 0);
				}
			
				if(Mode == "Open" & Cancel.HitTest(touch.position)){
					Close();
				}
			}
		}	
	}
	
	public void  Open (){
		Mode = "Opening";
		
		guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0.5f);
		Okay.color = new Color(Okay.color.r, Okay.color.g, Okay.color.b, 0.5f);
		Cancel.color = new Color(Cancel.color.r, Cancel.color.g, Cancel.color.b, 0.5f);
		
		HealthText.enabled=true;
		AmmoText.enabled=true;
		
		Mode = "Open";
	}
	
	public void  Close (){
		Mode = "Closing";
		
		guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0);
		Okay.color = new Color(Okay.color.r, Okay.color.g, Okay.color.b, 0);
		Cancel.color = new Color(Cancel.color.r, Cancel.color.g, Cancel.color.b, 0);
		
		HealthText.enabled=false;
		AmmoText.enabled=false;
		
		Mode = "Closed";
	}
}
