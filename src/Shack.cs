/*
 * Moves this object up and down around the y it had at Start, subtracting a table offset times
 * fudu each frame. Type 1 cycles through shack1 until times seconds have passed; any other type, 0
 * by default, plays shack once. Both cases restore y at the end and destroy only this component,
 * not the object.
 */
using UnityEngine;

public class Shack : MonoBehaviour {

    private float y;
    private float[] shack1 = { -0.2f, -0.15f, -0.1f, -0.05f, 0f,-0.15f, -0.1f, -0.05f, 0f, -0.1f, -0.05f, 0 };
    private float[] shack = { -0.3f,-0.25f, - 0.15f, -0.1f, -0.05f, 0f };
    private int index = 0;
    private int type = 0;
    private float times = 2f;
    private float fudu = 5f;

	// Use this for initialization
	void Start () {
        y = transform.localPosition.y;
	}

    public void SetShack(int ty,float fd,float t) {
        type = ty;
        fudu = fd;
        times = t;
    }

	// Update is called once per frame
	void Update () {
        if (type == 1) {
            times -= Time.deltaTime;
            if (times < 0) {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, y, this.transform.localPosition.z);
                Destroy(this);
               
                return;
            }
            // Example: fudu 5 and the first entry -0.2 put the object 1 unit above y; index
            // returns to 0 after the last entry.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, y - shack1[index] * fudu, this.transform.localPosition.z);
            index += 1;
            if (index > shack1.Length - 1) {
                index = 0;
            }
        } else {
            // The one-shot moves the object for six frames and restores y on the seventh.
            if (index > shack.Length - 1) {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, y, this.transform.localPosition.z);
                Destroy(this);
            } else {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, y - shack[index] * fudu, this.transform.localPosition.z);
                index += 1;
            }
        }
	}
}
