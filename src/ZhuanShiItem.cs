/*
 * Animates a collectible that launches with random sideways speed, falls under gravity, bounces
 * once at local y -89 and settles; pressing it once grounded adds one Zhuanshi, shows a floating
 * number and destroys it.
 */
using UnityEngine;
using System;

public class ZhuanShiItem : UIBase
{
 
    float maxy;
    bool stopupdate = false;
    float xSpeed = 50f;
	float ySpeed = 150f;
	float GSpeed = 160f;
    bool tan = true;
    protected override void OnStart()
    {
        // Caps the flight 100 units above the spawn height.
        maxy = transform.localPosition.y + 100;
        xSpeed = UnityEngine.Random.Range(-150, 150);
        ySpeed = UnityEngine.Random.Range(145, 155);
        mBind.mEventTarget[0].onPress.Add(new EventDelegate(this, "OnClick"));
    }


    void OnClick()
    {
        // Exact comparison works because the Clamp in Update pins y to exactly -89 on landing.
        if (transform.localPosition.y != -89) //表示还没有下降到最末端
        {
            Debug.Log("没有掉到地上");
            return;
        }
        ZhujiemianUI.Instance.OnClick();
        Role.Instance.Zhuanshi++;
        Common.MakeFont(Color.blue, transform, new BigNumber(1.0f,0));
        Destroy(gameObject);
    }

    void Update()
    {
        if (stopupdate)
            return;
         if (transform.localPosition.y <= -89)
        {
            if (tan)
            {
                tan = false;
                // First landing reverses and damps the speed, e.g. falling at -150 becomes a 50
                // upward bounce.
                ySpeed = -ySpeed / 3f;
            }
            else{
                // Second landing freezes the item in place.
                stopupdate = true;
            }
        }
		transform.localPosition = new Vector3(transform.localPosition.x+xSpeed*Time.deltaTime,Mathf.Clamp(transform.localPosition.y + ySpeed * Time.deltaTime*5,-89,maxy), transform.localPosition.z);      
		ySpeed -= Time.deltaTime* GSpeed*5;
    }
}
