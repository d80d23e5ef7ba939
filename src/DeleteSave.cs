/*
 * A touch ending on this object's GUI texture erases all saved preferences, stores "Quest3" as the
 * current quest, then reloads scene zero.
 */
using UnityEngine;

[System.Serializable]
public class DeleteSave : MonoBehaviour
{
		public virtual void Update ()
		{
				if (Input.touchCount > 0) {
						Touch[] Touches = Input.touches;
						for (int i = 0; i < Touches.Length; i++) {
								if (Touches[i].phase == TouchPhase.Ended && guiTexture.HitTest(Touches[i].position)) {
										PlayerPrefs.DeleteAll();
										PlayerPrefs.SetString("CurrentQuest", "Quest3");
										Application.LoadLevel(0);
								}
						}
				}
		}
}
