using UnityEngine;

public class AutoDestroy : MonoBehaviour {
    public float time = 1.0f;
    bool isRe = true;
    // Use this for initialization
	void Start () {
	}
    public void SetRet(bool istrue)
    {
    isRe = istrue;
    }
    // Update is called once per frame
    void Update () {
        time -= Time.deltaTime;
        // Once the countdown passes zero, isRe true destroys the object and false hands it back to
        // the pool.
        if (time < 0.0f) {
            if(isRe)
            Destroy(this.gameObject);
        else
            poolManger.instance.Reture(this.gameObject);
        }
	}
}
