/*
 * Plays a boss name intro: two objects tween forward, a coroutine reverses them after one second,
 * and half a second later the next play is allowed.
 */
using UnityEngine;
using System.Collections;

public class BossMingziUI : UIBase
{
    protected override void OnStart()
    {
    }

    bool isplayforward = true;

    public void PlayForward()
    {
        if (mBind && isplayforward)
        {
            mBind.getObject<GameObject>(0).GetComponent<TweenPosition>().PlayForward();
            mBind.getObject<GameObject>(0).GetComponent<TweenRotation>().PlayForward();
            mBind.getObject<GameObject>(1).GetComponent<TweenPosition>().PlayForward();
            mBind.getObject<GameObject>(1).GetComponent<TweenRotation>().PlayForward();
            // Stays false until PlayRe finishes, so calls during the 1.5-second cycle are ignored.
            isplayforward  = false;
            // The coroutine is started by name, so renaming PlayRe breaks this call.
            StartCoroutine("PlayRe");
        }
    }

    public void PlayReverse()
    {
        // Has no guard of its own, so calling it directly reverses the tweens at once.
        if (mBind)
        {
            mBind.getObject<GameObject>(0).GetComponent<TweenPosition>().PlayReverse();
            mBind.getObject<GameObject>(0).GetComponent<TweenRotation>().PlayReverse();
            mBind.getObject<GameObject>(1).GetComponent<TweenPosition>().PlayReverse();
            mBind.getObject<GameObject>(1).GetComponent<TweenRotation>().PlayReverse();
        }
    }

    IEnumerator PlayRe()
    {
        yield return new WaitForSeconds(1);
        PlayReverse();
        yield return new WaitForSeconds(0.5f);
        isplayforward = true;
    }
}
