/*
 * Scales the playback speed of legacy animations, Animators and particle systems under this
 * transform, and removes the object when its lifetime runs out. Setting Speed before Start only
 * stores the value, because bInit gates ChangeSpeed; Start then applies it. Update spends time
 * scaled by speed. When time drops below zero, the object goes back to the pool if SetIsPool(true)
 * was called, and is destroyed otherwise.
 */
using UnityEngine;

public class EffectSpeedControl : MonoBehaviour {
    private bool bInit = false;
    private bool isPool=false;
    public float time = 1f;
    private float mSpeed = 1f;
	// Use this for initialization
	void Start () 
    {
        bInit = true;
        ChangeSpeed(transform);
	}

    void ChangeSpeed(Transform tr)
    {
        if (bInit == true)
        {
            if (tr.animation != null)
            {
                foreach (AnimationState state in tr.animation)
                {
                    state.speed = mSpeed;
                }
            }
            if (tr.GetComponent<Animator>() != null)
            {
                tr.GetComponent<Animator>().speed = mSpeed;
            }
            if (tr.particleSystem != null)
            {
                tr.particleSystem.playbackSpeed = mSpeed;
            }
            for (int i = 0; i < tr.childCount; i++)
            {
                ChangeSpeed(tr.GetChild(i));
            }
        }

    }
    public void SetIsPool(bool ispool)
    {
        isPool = ispool;
    }
    public float Speed
    {
        get { return mSpeed; }
        set 
        {
            this.mSpeed = value;
            this.ChangeSpeed(transform);
        }
    }

    void Update()
    {
        // Lifetime runs in scaled time; for example, time 1.5 at speed 2 expires after 0.75 real
        // seconds, and at speed 0 it never expires.
        time -= Time.deltaTime * mSpeed;
        if (time < 0)
        {
            if (isPool)
            {
                poolManger.instance.Reture(this.gameObject);
            }else
            {
                 UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }

}
