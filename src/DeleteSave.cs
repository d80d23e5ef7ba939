using UnityEngine;

[System.Serializable]
public class DeleteSave : MonoBehaviour
{
		public virtual void Update ()
		{
				Touch[] Touches;
				int i;
				int x;
				if (Input.touchCount > 0) {
						i = 0;
						Touches = Input.touches;
						for (x = Touches.Length; i < x; i++) {
								// Fires on touch release over this texture, then clears every
								// saved key before the scene reloads.
								if (((Touches[i].phase == TouchPhase.Ended) && guiTexture.HitTest(Touches[i].position))) {
										PlayerPrefs.DeleteAll();
										// After the wipe the quest key is written back, so a reset
										// game starts at this quest rather than with no quest set.
										PlayerPrefs.SetString("CurrentQuest", "Quest3");
										Application.LoadLevel(0);
								}
						}
				}
		}
}
