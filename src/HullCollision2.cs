/*
 * Takes one health point from every assigned ship script each time a collider named
 * "CannonBall(Clone)" enters this trigger. Unassigned references are skipped, so one hull script
 * can serve any of these ship types.
 */
using UnityEngine;

public class HullCollision2 : MonoBehaviour {

	public AztecScout AzScout;
	public AztecFrigate AzFrigate;
	public EnemyShipScout Scout;
	public EnemyShipFrigate Frigate;
	public EnemyShipDestroyer Destroyer;
	public EnemyShipCruiser Cruiser;
	public EnemyShipManOfWar ManofWar;

	public int Dammage;

	public void OnTriggerEnter (Collider theCollision) {
		
		// Only an exact name match counts; clones of any other prefab pass through without damage.
		if(theCollision.gameObject.name == "CannonBall(Clone)"){

			if(AzScout != null){
				AzScout.Health = AzScout.Health - 1;
			}
			if(AzFrigate != null){
				AzFrigate.Health = AzFrigate.Health - 1;
			}
			if(Scout != null){
				Scout.Health = Scout.Health - 1;
			}
			if(Frigate != null){
				Frigate.Health = Frigate.Health - 1;
			}
			if(Destroyer != null){
				Destroyer.Health = Destroyer.Health - 1;
			}
			if(Cruiser != null){
				Cruiser.Health = Cruiser.Health - 1;
			}
			if(ManofWar != null){
				ManofWar.Health = ManofWar.Health - 1;
			}
		}
	}
}
