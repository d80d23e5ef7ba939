/*
 * Runs the Catan quest as one coroutine that waits for its saved stage, then steps through a
 * briefing, a battle and a return trip by checking trigger flags and message Okay flags once per
 * frame. Progress is kept in the PlayerPrefs key Quest3. The stage Active runs the briefing at San
 * Pedro and saves Active2, so a restart resumes at the battle. The battle ends by saving Comp1,
 * setting Quest4 to Active, spawning three treasures and creating the next quest object.
 */
using UnityEngine;
 using System.Collections;
 
 [System.Serializable]
 public class Quest3 : MonoBehaviour {
 	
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
 	
 	public GameObject NextQuest;
 	
 	public virtual IEnumerator Start() {
	 	// Find returns null for a missing name, so renaming any of these scene objects throws here
	 	// before the quest can start.
	 	Joystick = GameObject.Find("Joystick").GetComponent<FloatingJoystick>();
	 	Cam = GameObject.Find("CameraPivot").GetComponent<ShipCamera>();
	 	Map = GameObject.Find("Map").GetComponent<MiniMap>();
	 	CatanGate = GameObject.Find("CatanGate").GetComponent<Gate>();
	 	Music = GameObject.Find("Music").GetComponent<MusicMan>();
	 	Treasure = GameObject.Find("Treasures").GetComponent<TreasureSpawner>();
	 	Icon = GameObject.Find("QuestIconCatan").GetComponent<QuestIcon>();
	 	Store = GameObject.Find("Shop").GetComponent<Shop>();
	 	
	    // Checked once per frame; any stored value other than Active or Active2 keeps the quest
	    // idle.
	    while (PlayerPrefs.GetString("Quest3") != "Active" && PlayerPrefs.GetString("Quest3") != "Active2")
	    	yield return null;
	   
	   	// Gate coroutines are started on the gate's own component, so they keep running after this
	   	// object is destroyed.
	   	CatanGate.StartCoroutine(CatanGate.Close());
	    	
	    //Get The Quest
    	if (PlayerPrefs.GetString("Quest3") == "Active") {
    		QuestTrigger.enabled = true;
    		Map.Objective = new Vector3(106, 11, -61);
    		
		    while (!QuestTrigger.enter)
		    	yield return null;
		    //Start Cutscene
		    Joystick.Disable();
		    Cam.target = SanPedro;
		    
		    yield return new WaitForSeconds(1);
		    
		    QuestMsg.Open();
		    while (!QuestMsg.Okay)
		   		yield return null;
		   		
		    Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
		   	Joystick.enabled = true;
		    // Saving Active2 lets a later run skip the briefing and go straight to the battle
		    // block below.
		    PlayerPrefs.SetString("Quest3", "Active2");
		}
		
		//Play Throug Battle
		if (PlayerPrefs.GetString("Quest3") == "Active2") {
			// The minimap objective moves from the waypoint to Catan and then to Ramirez's
			// position as each trigger reports entry.
			Map.Objective = new Vector3(-74, 11, -243);
			
			while (!WaypointTrigger.enter)
		    	yield return null;
		   
		   	Map.Objective = new Vector3(-187, 11, -208);
			
			while (!CatanTrigger.enter)
		    	yield return null;
		    	
		    Music.StartCoroutine(Music.PlayBattle());
		    	    	    
		    yield return new WaitForSeconds(2);
		    
		    DefendSpeech.Play("SpeechBubble");
		    
		    yield return new WaitForSeconds(2);
		    
		    Map.Objective = new Vector3(-278, 11, -118);
		    
		    while (!RamirezTrigger.enter)
		   	   yield return null;
 			
 			CatanGate.StartCoroutine(CatanGate.Open());
		    RamirezSpeech.Play("SpeechBubble");
		    
		    yield return new WaitForSeconds(2);
		    
		    // Waits until Ramirez drops to 10 health or less: at 11 the loop keeps waiting, and at
		    // 10 the escape starts.
		    while (Ramirez.Health > 10)
		    	yield return null;
		    
		    Ramirez.escape = true;
		    
		    DamnSpeech.Play("SpeechBubble");
		    
		    // The gate stays open until EscapeTrigger reports entry, and only then closes again.
		    while (!EscapeTrigger.enter)
		    	yield return null;
		    	
		    CatanGate.StartCoroutine(CatanGate.Close());
		    
		    yield return new WaitForSeconds(2);
		    
		    EscapeBubble.Target = GameObject.FindWithTag("Player").GetComponent<Transform>();
		    EscapeSpeech.Play("SpeechBubble");

		    yield return new WaitForSeconds(4);
		    
		    Music.StartCoroutine(Music.PlayBackground());
		    
		    //Tell Player to Return to San Pedro
		    Joystick.Disable();
	    	Cam.target = CompleteTrigger;
	    	
	    	yield return new WaitForSeconds(1);
	    	
	    	// The camera shows the completion point for one second before the trigger is enabled,
	    	// then for two more seconds before it returns to the player.
	    	QuestCompTrigger.enabled = true;
	    	
	    	yield return new WaitForSeconds(2);
	    	
	    	Cam.target = GameObject.FindWithTag("Player").GetComponent<Transform>();
	    	Joystick.enabled = true;
	    	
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
		   	
		   	// Each spawned treasure is also flagged Active in PlayerPrefs.
		   	Treasure.Spawn1();
		    PlayerPrefs.SetString("Treasure1", "Active");	  
		    
		   	Treasure.Spawn2();
		    PlayerPrefs.SetString("Treasure2", "Active");
		    
		   	Treasure.Spawn3();
		    PlayerPrefs.SetString("Treasure3", "Active");
		    
		   	yield return new WaitForSeconds(1);
		   	
		   	Icon.Bronze();
		   	
		   	// Comp1 is the stage that Quest3Replay reads to award a silver icon on the first
		   	// replay.
		   	PlayerPrefs.SetString("Quest3", "Comp1");
		   	PlayerPrefs.SetString("Quest4", "Active");
		   	
		   	Instantiate(NextQuest, Vector3.zero, Quaternion.identity);
		   	
		   	// Destroying this object ends the coroutine; from here on the instantiated next quest
		   	// drives play.
		   	Destroy(gameObject);
		}
	}
 }
