/*
 * Flies a coin along a two-point iTween path, then adds its amount to the player's money and to
 * AchievementData1 and destroys itself. Init must run before the half-second tween ends, because
 * the completion handler reads mMoney.
 */
using UnityEngine;

public class OtherCoin : UIBase
{
    Transform[] paths;
    GameObject mubiaopath;
    GameObject middlepath;
    BigNumber mMoney;
    public OtherCoin()
    {

    }

    public void Init(BigNumber money)
    {
        mMoney = money;
    }

    protected override void OnStart()
    {
        paths = new Transform[2];
        // Integer Random.Range excludes its upper bound, so child 0, 1 or 2 of the first bound
        // object becomes the midpoint.
        middlepath = mBind.getObject<GameObject>(0).transform.GetChild(Random.Range(0, 3)).gameObject;
        mubiaopath = mBind.getObject<GameObject>(1);
        paths[0] = middlepath.transform;
        paths[1] = mubiaopath.transform;
        middlepath.transform.localPosition = GetRandomVector3();
        // When the path ends, iTween calls JieSuanMonery by name on this object.
        iTween.MoveTo(gameObject, iTween.Hash("path", paths, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JieSuanMonery"));
    }

    Vector3 GetRandomVector3()
    {
        Vector3 result = new Vector3();
        result.x = Random.Range(-220, -70);
        result.y = Random.Range(70, 180);
        result.z = 0;
        return result;
    }

    void JieSuanMonery()
    {
        Debug.Log(mMoney.ToString()+"离线单个的钱");
        Debug.Log(mMoney);
        Debug.Log(Role.Instance.Money);
        Role.Instance.Money += mMoney;
        AchievementData1.Instance.Monery += mMoney;
        Debug.Log(Role.Instance.Money);
        Destroy(this.gameObject);

    }
}
