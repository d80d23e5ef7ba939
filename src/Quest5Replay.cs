/*
 * Runs a replay of quest five as one coroutine. It finds scene objects, moves the player to a
 * start point, waits for the first trigger, starts the kraken fight and waits for its defeat. It
 * then waits for the completion trigger and a confirmed message, pays 500 coins and advances the
 * saved stage. Update ends the run early if player health drops below 1.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class Quest5Replay : MonoBehaviour {
		public FloatingJoystick Joystick;
		public ShipCamera Cam;
	    public MiniMap Map;
	    public MusicMan Music;
	    public TreasureSpawner Treasure;

	    public QuestIcon Icon;
	    public Shop Store;

	    public QuestTrigger QuestTrigger;
	    public QuestTrigger QuestCompTrigger;
	    public QuestMessage QuestMsg;
	    public QuestMessage QuestCompMsg;
	    public KrakenBoss Kraken;
	    public Transform FinPos;
	    
	    public GameObject NextQuest;
	    public Transform Player;
	    public ShipControl PlayerStats;

		/// <summary>
		/// Each wait loop yields one frame per check, so steps run in strict order across frames;
		/// QuestTrigger, QuestCompTrigger, QuestCompMsg, Kraken and FinPos are never looked up and
		/// must be assigned beforehand.
		/// </summary>
		public virtual IEnumerator Start() {
		this.Joystick = GameObject.Find("Joystick").GetComponent(typeof(FloatingJoystick)) as FloatingJoystick;
		Cam = GameObject.Find("CameraPivot").GetComponent(typeof(ShipCamera)) as ShipCamera;
		Map = GameObject.Find("Map").GetComponent(typeof(MiniMap)) as MiniMap;
		Music = GameObject.Find("Music").GetComponent(typeof(MusicMan)) as MusicMan;
		this.Treasure = GameObject.Find("Treasures").GetComponent(typeof(TreasureSpawner)) as TreasureSpawner;
		Icon = GameObject.Find("QuestIconKraken").GetComponent(typeof(QuestIcon)) as QuestIcon;
		Store = GameObject.Find("Shop").GetComponent(typeof(Shop)) as Shop;
		Player = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		PlayerStats = GameObject.FindWithTag("Player").GetComponent(typeof(ShipControl)) as ShipControl;
		Player.position = new Vector3(530,2.1f,-300);
		this.QuestTrigger.enabled = true;                        

        Map.ChallengeActive = true;
        Map.Challenge = new Vector3(547, 11, -144);
        while(!QuestTrigger.enter)
        {
        	yield return null;
        }
        Kraken.StartCoroutine(Kraken.Fight());
        while(!Kraken.Defeat)
        {
        	yield return null;
        }
		Map.Challenge = new Vector3(600, 11, -120);
        // The camera shows FinPos, the completion trigger is enabled after two seconds, and one
        // second later the camera returns to the player.
        this.Cam.target = this.FinPos;
        yield return new WaitForSeconds(2);
        this.QuestCompTrigger.enabled = true;
        yield return new WaitForSeconds(1);
        this.Cam.target = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
        while(!QuestCompTrigger.enter)
        {
                yield return null;
        }

        this.Joystick.Disable();
        Music.QuestComplete();
        QuestCompMsg.Open();
        while(!QuestCompMsg.Okay)
        {
                yield return null;
        }

        Store.Coins = Store.Coins + 500;
        this.Joystick.enabled = true;

        // The icon reflects the stage saved before this run: "Comp1" gives silver, "Comp2" gold,
        // anything else leaves it unchanged.
        if(PlayerPrefs.GetString("Quest5") == "Comp1") 
        {
        	Icon.Silver();
        }     

        if(PlayerPrefs.GetString("Quest5") == "Comp2") 
        {
        	Icon.Gold();
        }    
        Map.ChallengeActive = false;

        // Advances one step; from "Comp3" or an unset value a replay still pays coins but saves
        // nothing.
        if(PlayerPrefs.GetString("Quest5") == "Comp1") 
        {
        	PlayerPrefs.SetString("Quest5","Comp2");
        }     
        else if(PlayerPrefs.GetString("Quest5") == "Comp2") 
        {
        	PlayerPrefs.SetString("Quest5","Comp3");
        }             
        Destroy(gameObject);

	    }

	    public virtual void Update () {
	    	// Destroying the object also stops Start's coroutine mid-wait, so no reward is paid.
	    	if (this.PlayerStats.Health < 1)
	    	{
				Map.ChallengeActive = false;
	    		Destroy(this.gameObject);

	    	}


	    }
}
