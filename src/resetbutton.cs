using UnityEngine;

[System.Serializable]
public class resetbutton : MonoBehaviour
{
	public virtual void Update ()
	{
		if(Input.touchCount > 0)
		{
			// Only the first touch is checked.
			var touch = Input.touches[0];
			if(touch.phase == TouchPhase.Began)
			{
				if(guiTexture.HitTest(touch.position))
				{
					ResetGame();
				}
			}
		}
	}
	
	/// <summary>
	/// Erases all saved PlayerPrefs progress, then reloads the first scene in the build. It is not
	/// named Reset, which the editor calls by name when the component is added.
	/// </summary>
	public virtual void ResetGame ()
	{
		PlayerPrefs.DeleteAll();
		
		Application.LoadLevel(0);
	}
}
