/*
 * Each public method plays one named clip on this object's Animation component, so callers pick
 * the clip by calling the matching method.
 */
using UnityEngine;

[System.Serializable]
public class Gui : MonoBehaviour
{
		public virtual void FadeIn ()
		{	
				animation.Play("GuiFadeIn");
		}
		public virtual void FadeOut ()
		{
				animation.Play("GuiFadeOut");
		}
	
		public virtual void Disable ()
		{	
				animation.Play("GuiDisable");
		}
		public virtual void Enable ()
		{
				animation.Play("GuiEnable");
		}
}
