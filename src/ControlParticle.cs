/*
 * Walks this transform and all its children recursively, also in edit mode, and sets the shared
 * material render queue of every node that has a particle system to renderQueue.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ControlParticle : MonoBehaviour {
    public int renderQueue = 30000;

	
	void Start () {
        GetParticle( transform);
	}
    void Update()
    { 
        
    }
    void GetParticle(Transform tr)
    {
        if (tr.particleSystem != null)
        {
            // sharedMaterial changes the material itself, so every renderer using it gets the new
            // queue.
            tr.renderer.sharedMaterial.renderQueue = renderQueue;
        }
        for (int i = 0; i < tr.childCount; i++)
        {
            GetParticle(tr.GetChild(i));
        }
    }
}
