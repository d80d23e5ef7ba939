using UnityEngine;

[System.Serializable]

[ExecuteInEditMode]
public class WaterRenderQueue : MonoBehaviour {

    /// <summary>
    /// 3000 is Unity's Transparent render queue.
    /// </summary>
    public  int  queue  =  3000;
    public  bool  applyToChildren;

    /// <summary>
    /// ExecuteInEditMode makes Start run in the editor too. Because sharedMaterial is changed,
    /// every object using that material gets the new queue.
    /// </summary>
    public void  Start () {
        SetQueue();
    }

    public void  SetQueue(){
        if (!renderer || !renderer.sharedMaterial  ||  applyToChildren){
            // Renderer might not be loaded yet.
            if( applyToChildren ){
                // When applyToChildren is set, only direct children are changed, and this object's
                // own renderer is skipped, as are children without a renderer.
                foreach( Transform child in transform )
                    if( child.renderer ) child.renderer.sharedMaterial.renderQueue = queue;
            }
            else
                print("No renderer found on this GameObject. Check the applyToChildren box to apply settings to children");
            return;
        }

        renderer.sharedMaterial.renderQueue  =  queue;
    }

}
