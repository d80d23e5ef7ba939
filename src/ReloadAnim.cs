/*
 * Plays a sixteen-frame reload animation on this GUI texture whenever Button.Hit is true and no
 * reload is already running. Update starts the Reload coroutine and sets Reloading. That flag
 * blocks new starts until the coroutine clears it after the last frame. Each frame shows for
 * ReloadTime / 16 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReloadAnim : MonoBehaviour
{
	/// <summary>
	/// This array must hold at least 16 textures, because indices 0 through 15 are shown in order.
	/// </summary>
	public Texture[] Images;
	public float ReloadTime;
	
	public Button Button;

	public bool Reloading;
	
	public virtual void Update ()
	{
		if(Button.Hit && !Reloading)
		{
			StartCoroutine(Reload());
			Reloading = true;
		}
	}
	
	public virtual IEnumerator Reload ()
	{
		guiTexture.texture = Images[0];
		// For example, a ReloadTime of 4 gives 0.25 s per frame, so Reloading clears about 4 s
		// after the hit.
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[1];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[2];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[3];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[4];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[5];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[6];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[7];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[8];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[9];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[10];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[11];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[12];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[13];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[14];
		yield return new WaitForSeconds(ReloadTime / 16);
		
		guiTexture.texture = Images[15];
		yield return new WaitForSeconds(ReloadTime / 16);		
		
		Reloading = false;
	}
}
