/*
 * Replays the Catan battle as a challenge. The player is moved near Catan, the minimap shows a
 * challenge marker at Ramirez's position, and the coroutine runs the same trigger, health and
 * message waits as the first run, without the briefing. On finishing it pays 500 coins and raises
 * the medal by one stage: Comp1 gives silver and saves Comp2, Comp2 gives gold and saves Comp3,
 * and Comp3 changes neither. Update ends the challenge early when the player's health drops below
 * 1.
 */
using UnityEngine;
 using System.Collections;
 
 [System.Serializable]
 public class Quest3Replay : MonoBehaviour {
 	
 	public FloatingJoystick Joystick;
 	
 	public ShipCamera Cam;
 	
 	public MiniMap Map;
 	
 	public Gate CatanGate;
 	
 	public MusicMan Music;
 	
 	public TreasureSpawner Treasure;
 	
 	public QuestIcon Icon;
 	
 	public Shop Store;
 
 	public QuestTrigger QuestTrigger;
 	
 	public QuestTrigger QuestCompTrigger; 
 	
 	public AreaTrigger CatanTrigger;
 	
 	public AreaTrigger WaypointTrigger;
 	
 	public AreaTrigger RamirezTrigger;
 	
 	public EnemyAreaTrigger EscapeTrigger;
 	
 	public QuestMessage QuestMsg;
 	
 	public QuestMessage QuestCompMsg;
 	
 	public Animation DefendSpeech;
 
 	public Animation RamirezSpeech;
 	
 	public Animation DamnSpeech;

 	public Animation EscapeSpeech;

 	public SpeechBubble EscapeBubble;
 	
 	public RamirezDestroyer Ramirez;
 	
 	public Transform SanPedro;
 	
 	public Transform CompleteTrigger;
 	
 	public Transform Player;
 	
 	public ShipControl PlayerStats;
 	 	
 	public virtual IEnumerator Start() {
	 	Joystick = GameObject.Find("Joystick").GetComponent<FloatingJoystick>();
	 	Cam = GameObject.Find("CameraPivot").GetComponent<ShipCamera>();
	 	Map = GameObject.Find("Map").GetComponent<MiniMap>();
	 	CatanGate = GameObject.Find("CatanGate").GetComponent<Gate>();
	 	Music = GameObject.Find("Music").GetComponent<MusicMan>();
	 	Treasure = GameObject.Find("Treasures").GetComponent<TreasureSpawner>();
	 	Icon = GameObject.Find("QuestIconCatan").GetComponent<QuestIcon>();
	 	Store = GameObject.Find("Shop").GetComponent<Shop>();
	 	// The player is looked up twice by tag: once to place the ship and once to read its health
	 	// in Update.
	 	Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
	 	PlayerStats = GameObject.FindWithTag("Player").GetComponent<ShipControl>();
		
	 	// Puts the ship at a fixed starting point before the gate closes behind it.
	 	Player.position = new Vector3(-150, 2.1f, -240);
	 	
	 	CatanGate.StartCoroutine(CatanGate.Close());
		
	 	//Start Challenge
	 	Map.ChallengeActive = true;
	 	// Only the challenge marker is set here; Objective keeps whatever value it already had.
	 	Map.Challenge = new Vector3(-278, 11, -118);
	 	
	 	while (!CatanTrigger.enter)
	    	yield return null;
	    	
	    Music.StartCoroutine(Music.PlayBattle());
		    	    	    
	    yield return new WaitForSeconds(2);
		    
	    DefendSpeech.Play("SpeechBubble");
		    
	    yield return new WaitForSeconds(2);
	    
	    while (!RamirezTrigger.enter)
	   	   yield return null;
 			
 		CatanGate.StartCoroutine(CatanGate.Open());
	    RamirezSpeech.Play("SpeechBubble");
	    
	    yield return new WaitForSeconds(2);
	    
	    // Uses the same threshold as the first run, so Ramirez escapes once his health is 10 or
	    // less.
	    while (Ramirez.Health > 10)
	    	yield return null;
	    
	    Ramirez.escape = true;
	    
	    DamnSpeech.Play("SpeechBubble");
	    
	    while (!EscapeTrigger.enter)
	    	yield return null;
	    	
	    CatanGate.StartCoroutine(CatanGate.Close());
	    
	    yield return new WaitForSeconds(2);
	    
	    EscapeBubble.Target = GameObject.FindWithTag("Player").GetComponent<Transform>();
	    EscapeSpeech.Play("SpeechBubble");

	    yield return new WaitForSeconds(4);
	    
	    Music.StartCoroutine(Music.PlayBackground());
	    
	    // Unlike the first run, the joystick is not disabled during this camera pan.
	    Cam.target = CompleteTrigger;
	   	
    	yield return new WaitForSeconds(1);
    	
    	QuestCompTrigger.enabled = true;
    	
    	yield return new WaitForSeconds(2);
    	
    	Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
    	
    	while (!QuestCompTrigger.enter)
	    	yield return null;
	    	
   		Joystick.Disable();
   		
	    //Finish The Quest
	    Music.QuestComplete();
	    
	    QuestCompMsg.Open();
	    
	    while (!QuestCompMsg.Okay)
	   		yield return null;
	   		
	   	Store.Coins += 500;
	   	
	   	Joystick.enabled = true;
	   	
	   	CatanGate.StartCoroutine(CatanGate.Open());
	   	
	   	// The icon is chosen from the stored stage before that stage is advanced below, so these
	   	// two blocks must stay in this order.
	   	if (PlayerPrefs.GetString("Quest3") == "Comp1")
		    Icon.Silver();
		    
	    if (PlayerPrefs.GetString("Quest3") == "Comp2")
		    Icon.Gold();
		    
	    Map.ChallengeActive = false;
	    
	    if (PlayerPrefs.GetString("Quest3") == "Comp1")
		    PlayerPrefs.SetString("Quest3", "Comp2");
		    
	    else if (PlayerPrefs.GetString("Quest3") == "Comp2")
		    PlayerPrefs.SetString("Quest3", "Comp3");
		   	
		Destroy(gameObject);
	}
	
	public virtual void Update() {
		// Checked every frame for the whole challenge. Destroying the object also stops the Start
		// coroutine, so a failed run saves neither a reward nor a new stage.
		if (PlayerStats.Health < 1) {
			Map.ChallengeActive = false;
			Destroy(gameObject);
		}
	}
 }
