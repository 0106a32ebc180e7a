/*
 * Fills a loading bar over about ten seconds and then destroys its own object. While it runs, a
 * random tip line from randomString is swapped in every four seconds. The percentage label is
 * rounded from the fill amount each frame.
 */
using UnityEngine;

public class loadingjiemianUI : UIBase
{

    UISprite loadingSp;

    UILabel loadingnum;

    UILabel loadingstring;

    UILabel loadingbanben;

    bool isloadend = false;

    string[] randomString = new string[] { "今天你切假腿了吗", "我已经躺好了,你们看着办", "支付起来就像时钟一样规律", "跳刀躲梅肯，塔下意识粉" };

    float timer = 10;

    protected override void OnStart()
    {
        loadingSp = mBind.getUI<UISprite>(0);
        loadingnum = mBind.getUI<UILabel>(1);
        loadingstring = mBind.getUI<UILabel>(2);
        loadingbanben = mBind.getUI<UILabel>(3);
        loadingSp.fillAmount = 0;
        loadingnum.text = "0%";
        // This fires at once and then every 4 seconds until the object is destroyed.
        InvokeRepeating("RandomgetString", 0, 4);
        loadingbanben.text = "版本信息：1.1.1.1";
    }

    void RandomgetString()
    {
        loadingstring.text = randomString[Random.Range(0, randomString.Length)];
    }

    void Update()
    {
        if (!isloadend)
        {
            // With timer 10 the bar gains a tenth of its length per second, so it reaches full in
            // about ten seconds of frames.
            loadingSp.fillAmount += Mathf.Clamp(1 / timer * Time.deltaTime, 0f, 1f);
            loadingnum.text = (100f * loadingSp.fillAmount).ToString("0") + "%";
            // Once full, the next frame takes the else branch and destroys the object.
            if (loadingSp.fillAmount == 1)
            {
                isloadend = true;
            }
        }
        else 
        {
            // Loading is over: the login screen, already running in the scene, is what is left.
            Destroy(gameObject);
        }
    }

}
