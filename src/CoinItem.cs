/*
 * Animates a coin that pops up at a random sideways and upward speed, falls under a steady pull,
 * bounces once off a floor at local y -89 and then rests. Execte sets up each launch and registers
 * a 5-second timer. When it fires with 20 or more coin-tagged objects present, the money is
 * credited and the coin is pooled at once; otherwise Move runs. Move is also reached by clicking a
 * landed coin, which pulls in nearby coins too. It shows a floating amount and an effect, tweens
 * along a two-point path, and credits and pools after one second. A non-null timerBack marks a
 * coin not yet collected.
 */
using System.Timers;
using UnityEngine;
using Random = UnityEngine.Random;

public class CoinItem : UIBase
{
    private GameTimer timer;
    private Transform[] paths;
    private float xSpeed = 50f;
    private float ySpeed = 150f;
    private float GSpeed = 160f;
    private GameObject mubiaopath;
    private GameObject middlepath;
    private bool tan = true;
    /// <summary>
    /// Amount added to Role and AchievementData1 on collection and shown on the floating label.
    /// </summary>
    private BigNumber mMoney;
    private GameObject shuziobj;
    private GameTimerData timerBack;
    private float maxy;
    /// <summary>
    /// Set on the second floor contact; it freezes movement, but Update still ticks the timer
    /// first.
    /// </summary>
    private bool stopupdate = false;
    private GameObject shuzi_obj;

    public void Init(BigNumber money)
    {
        this.mMoney = money;
    }

    protected override void OnStart()
    {
        Execte();
        shuziobj = mBind.getObject<GameObject>(2);
        mBind.mEventTarget[0].onPress.Add(new EventDelegate(this, "OnClick"));
    }

    public void Execte()
    {
        if (mBind != null)
        {
            stopupdate = false;
            tan = true;
            maxy = transform.localPosition.y + 100;
            // Integer Random.Range excludes its maximum, so xSpeed lies in -150..149 and ySpeed in
            // 145..154.
            xSpeed = Random.Range(-150, 150);
            ySpeed = Random.Range(145, 155);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Random.Range(0, 359));
            paths = new Transform[2];
            // Picks one of the first three children of bound object 0 as the path midpoint; Move
            // later repositions it.
            middlepath = mBind.getObject<GameObject>(0).transform.GetChild(Random.Range(0, 3)).gameObject;
            mubiaopath = mBind.getObject<GameObject>(1);
            paths[0] = middlepath.transform;
            paths[1] = mubiaopath.transform;
            timer = new GameTimer();
            timerBack = timer.register(5, new CallBack0(() =>
            {
                GameObject[] golist = GameObject.FindGameObjectsWithTag(Tags.Coin);
                // Credits the money directly, with no fly-off tween or floating number.
                if (golist.Length >= 20)
                {
                    Role.Instance.Money += mMoney;
                    AchievementData1.Instance.Monery += mMoney;
                    timerBack = null;
                    // A fresh GameTimer discards any other registrations, since Update ticks only
                    // the new one.
                    timer = new GameTimer();
                    Destroy(this.gameObject.GetComponent<iTween>());
                    poolManger.instance.Reture(this.gameObject);
                    return;
                }
                Move();
            }));

        }
    }

    void OnClick()
    {
        // Only a resting coin responds; the clamp in Update sets y to exactly -89, so the exact
        // comparison can match.
        if (this.transform.localPosition.y != -89f)
        {
            Debug.Log("没有掉到地上");
            return;
        }
        ZhujiemianUI.Instance.OnClick();
        GameObject[] glist = GameObject.FindGameObjectsWithTag(Tags.Coin);
        for (int i = 0; i < glist.Length; i++)
        {
            // This coin is at distance 0 and is messaged too; the timerBack guard in Move makes
            // the repeated call do nothing.
            if (Vector3.Distance(transform.localPosition, glist[i].transform.localPosition) < 30)
            {
                glist[i].gameObject.SendMessage("Move");
            }
        }

        Move();
    }

    //设置落点位置
    Vector3 GetRandomVector3()
    {
        Vector3 point = new Vector3();
        //设置落点位置
        if (transform.position.x > mubiaopath.transform.position.x)
        {
            // Midpoint x falls between the coin and the target, and y is 50 to 100 above the coin,
            // so the path arcs upward.
            point.x = Random.Range(mubiaopath.transform.localPosition.x, transform.localPosition.x);
        }
        else
        {
            point.x = Random.Range(transform.localPosition.x, mubiaopath.transform.localPosition.x);
        }
        point.y = Random.Range(transform.localPosition.y + 50, transform.localPosition.y + 100);
        point.z = 0;
        return point;
    }

    void Update()
    {
        timer.update(Time.deltaTime);
        if (stopupdate)
        {
            return;
        }
        // First contact bounces at a third of the speed, e.g. ySpeed -300 becomes 100; the next
        // contact stops movement.
        if (transform.localPosition.y <= -89f)
        {
            if (tan)
            {
                if (MusicManager.Instance.Isopensound)
                {
                    audio.Play();
                }
                tan = false;
                ySpeed = -ySpeed / 3;
            }
            else
            {
                stopupdate = true;
            }
        }
        // The vertical step is scaled by 5 and clamped between the floor and maxy.
        transform.localPosition = new Vector3(transform.localPosition.x + xSpeed * Time.deltaTime, Mathf.Clamp((transform.localPosition.y + ySpeed * Time.deltaTime * 5), -89f, maxy), transform.localPosition.z);
        // Pulls ySpeed down by 800 per second (160 × 5).
        ySpeed -= Time.deltaTime * GSpeed * 5;
    }

    void Move()
    {
        // Lets a coin collect only once per launch, however many clicks, messages or timer calls
        // arrive.
        if (timerBack != null)
        {
            MakeCionFonts();
            timerBack.setEnable(false);
            timerBack = null;
            middlepath.transform.localPosition = GetRandomVector3();
            // Linear one-second tween through the midpoint to the target; the one-second callback
            // below fires as it ends.
            iTween.MoveTo(gameObject, iTween.Hash("path", paths, "time", 1, "easetype", iTween.EaseType.linear));
            // The callback resets the timer and returns both the coin and its label to the pool.
            timer.register(1, new CallBack0(() =>
            {
                Role.Instance.Money += mMoney;
                AchievementData1.Instance.Monery += mMoney;
                timerBack = null;
                timer = new GameTimer();
                Destroy(this.gameObject.GetComponent<iTween>());
                if (shuzi_obj != null)
                {
                    poolManger.instance.Reture(shuzi_obj);
                }
                poolManger.instance.Reture(this.gameObject);
            }));

        }
    }

    void MakeCionFonts()
    {
        GameObject fontobj = poolManger.instance.Get(shuziobj) as GameObject;
        fontobj.transform.parent = transform.parent;
        fontobj.transform.localPosition = transform.localPosition;
        fontobj.transform.localScale = Vector3.one;
        fontobj.SetActive(true);
        // Stored so the callback in Move can return the label to the pool.
        shuzi_obj = fontobj;
        flyNum(fontobj);
        GameObject texiaoobj = poolManger.instance.Get("qianbi_texiao", Common.SkillEffect) as GameObject;
        texiaoobj.transform.parent = transform.parent;
        texiaoobj.transform.localScale = Vector3.one;
        texiaoobj.transform.localPosition = transform.localPosition;
        texiaoobj.SetActive(true);
        EffectSpeedControl effect = texiaoobj.GetComponent<EffectSpeedControl>();
        if (effect == null)
        {
            effect = texiaoobj.AddComponent<EffectSpeedControl>();
        }

        effect.SetIsPool(true);
        // The effect gets a lifetime of 1.5 seconds and is flagged to go back to the pool.
        effect.time = 1.5f;
    }

    void flyNum(GameObject fontobj)
    {
        fontobj.GetComponent<UILabel>().text = mMoney.ToString();
        // The label shows fully opaque at once, then over 0.5 seconds rises 30 units and fades
        // out.
        TweenAlpha.Begin(fontobj, 0, 1);
        TweenPosition.Begin(fontobj, 0.5f, new Vector3(fontobj.transform.localPosition.x, fontobj.transform.localPosition.y + 30, fontobj.transform.localPosition.z));
        TweenAlpha.Begin(fontobj, 0.5f, 0);
    }

    #region  没用
    /// <summary>
    /// 飞行
    /// </summary>
    void StartFly()
    {
        mF2 = 1;
        if (Random.Range(-1f, 1f) < 0)
        {
            mF2 = -mF2;
        }
        mFromPos = transform.localPosition;
        mTimer = 0;
    }

    Vector3 mToPos = new Vector3(-65, 258, -100);

    float mF2;
    Vector3 mFromPos;
    bool mFly;
    void Fly()
    {
        if (!mFly)
        {
            return;
        }
        mTimer += Time.deltaTime * 1.2f;
        Vector3 c = (mFromPos + mToPos) * 0.5f;
        c -= new Vector3(mF2, 0, 0);
        Vector3 a = mFromPos - c;
        Vector3 b = mToPos - c;
        transform.localPosition = Vector3.Slerp(a, b, mTimer);
        transform.localPosition += c;
        if (Vector3.Distance(transform.localPosition, mToPos) <= 10)
        {
            Debug.Log("导读");
        }
    }

    float mTimer = 0;
    #endregion
}
