using UnityEngine;


[ExecuteInEditMode]
public class RenderQueue : MonoBehaviour {
	/// <summary>
	/// 3000 is Unity's default Transparent render queue.
	/// </summary>
	public int queue  = 3000;

	public bool applyToChildren;

	public void Update () {
		// If no own material is found, or children are selected, the queue is applied to the
		// direct children instead.
		if (!this.renderer  ||  !this.renderer.sharedMaterial  ||  this.applyToChildren) {
			if (this.applyToChildren) {
				foreach (Transform t in this.transform) {
					// sharedMaterial changes the material asset itself, so every object using it
					// gets the new queue. Children without a renderer are skipped.
					if (t.renderer) t.renderer.sharedMaterial.renderQueue = this.queue;
				}
			} else {
				print ("No renderer found on this GameObject. Check the applyToChildren box to apply settings to children");
			}
		} else {
			this.renderer.sharedMaterial.renderQueue = this.queue;
		}
	}
}
