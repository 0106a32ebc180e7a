/*
 * On Start, walks this object and all its descendants recursively and puts each attached particle
 * system's renderer on sorting layer Player at order 2.
 */
using UnityEngine;

public class TextSprite : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetParticle(this.transform);
	}

    private void GetParticle(Transform tr) {
        if (tr.particleSystem != null) {
            tr.particleSystem.renderer.sortingLayerName = "Player";
			tr.particleSystem.renderer.sortingOrder = 2;
        }
        for (int i = 0; i < tr.childCount; i++) {
            GetParticle(tr.GetChild(i));
        }
    }
}
