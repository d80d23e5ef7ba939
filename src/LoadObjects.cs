/*
 * Loads scene Level additively on entering Load and, on leaving Remove, destroys the object named
 * Level; Loaded stops either step from repeating.
 */
using UnityEngine;


[System.Serializable]
public class LoadObjects : MonoBehaviour
{
	public string Level;
	
	public AreaTrigger Load;
	public AreaTrigger Remove;
	
	public bool Loaded;
	
	public virtual void Update ()
	{
		if(Load.enter)
		{		
			if(!Loaded)
			{
				Loaded = true;
				Application.LoadLevelAdditiveAsync(Level);
			}
		}
		
		if(Remove.exit)
		{		
			if(Loaded)
			{
				Loaded = false;
				Destroy(GameObject.Find(Level));
				Resources.UnloadUnusedAssets();
			}
		}
	}
}
