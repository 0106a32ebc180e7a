/*
 * Static helpers shared by the UI. They cover PlayerPrefs keys, saving and loading a timestamp in
 * whole seconds, loading UI prefabs and pooled effects, VIP lookups from config rows,
 * order-keeping de-duplication, floating number text, and reflection-driven item creation.
 * Timestamps are GameTime.Instance.Now ticks divided by 10,000,000, so they count whole seconds,
 * and ToLocalTime multiplies them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

/// <summary>
/// 初始化类
/// </summary>
public class Common  {

    /// <summary>
    /// Key for the saved timestamp, stored as a string because the value is a long.
    /// </summary>
    public static readonly string time = "saveTime";
    public static readonly string difftime = "difftime";
    public static readonly string qiandaoState = "qiandaostate";
    public static readonly string qiandaoTime = "qiandaotime";
    public static bool isShowNewHero = true;	//是否显示新英雄合成提示
	public static bool isShowFuhuoHero = true;	//是否显示复活提示
    public static readonly string SkillEffect = "SkillEffect/texiao_demo05/";
    public static readonly string UIPrefabs = "UIPrefabs/";


    /// <summary>
    /// 获得unity当前时间
    /// </summary>
    /// <returns></returns>
   public static long GetTimenow()
    {
        // Ticks are 100 nanoseconds each, so dividing by 10,000,000 gives whole seconds and drops
        // any fraction.
        return long.Parse((GameTime.Instance.Now.Ticks/10000000).ToString());
    }
   public static DateTime ToLocalTime(long ticks)
   {
       // Seconds are turned back into ticks, so sub-second precision is gone.
       ticks = ticks * 10000000;
       DateTime dt = new DateTime(ticks, DateTimeKind.Unspecified).ToLocalTime();
       return dt.AddYears(1969);
   }

    /// <summary>
    /// 上次游戏时间
    /// </summary>
    /// <returns></returns>
   public static long GetSaveTime()
    {
        // Expects SetSavaeTime to have run; otherwise the stored string is not a number and
        // long.Parse throws.
        return long.Parse(PlayerPrefs.GetString(time));
    }

   /// <summary>
   /// 存储上次游戏时间
   /// </summary>
   public static void SetSavaeTime()
   {
       PlayerPrefs.SetString(time, GetTimenow().ToString());
   }
    /// <summary>
    /// 获取时间差值
    /// </summary>
    /// <returns></returns>
   public static int GetdiffTime()
   {
       // PlayerPrefs.GetInt returns 0 when the key was never set.
       return PlayerPrefs.GetInt(difftime);
       

   }
    /// <summary>
    /// 设置时间差值
    /// </summary>
    /// <param name="iszero">是否归零</param>
    /// <param name="num">时间差值</param>
   public static void SetdiffTime(bool iszero,int num)
   {
       if (iszero)
       {
         PlayerPrefs.SetInt(difftime,0);
   
       }
       else
       {
           // Adds to the stored value; for example, 30 stored plus num 15 saves 45.
           PlayerPrefs.SetInt(difftime, GetdiffTime() + num);
       }
   }
    /// <summary>
    /// 显示面板
    /// </summary>
   public static void ShowUIPer(string name)
   {
       UnityEngine.Object.Instantiate(Resources.Load(UIPrefabs + name));
   }
   public static GameObject CreateUIEffect(string path,string name) 
   {
       // The pool is given name first and path second, the reverse of this method's parameter
       // order.
       return poolManger.instance.Get(name, path) as GameObject;
   }
   public static void CreateUIEffect(string path, string name, Transform v)
   {
       GameObject go = CreateUIEffect(path, name);
       EffectSpeedControl esc = go.GetComponent<EffectSpeedControl>();
       if (esc == null)
       {
           esc = go.AddComponent<EffectSpeedControl>();
       }
       esc.time = 1.5f;
       // Requires v to have at least one child; the effect is placed under the first one.
       go.transform.parent = v.GetChild(0);
       go.transform.localPosition = Vector3.one;
       go.SetActive(true);
       ZhujiemianUI.Instance.PlayMusic("levelUp");
   }
   public static IEnumerable<T> Unique<T>(IEnumerable<T> items)
   {
       // The dictionary serves as a seen-set. Items are yielded lazily in first-seen order, and a
       // null item makes ContainsKey throw.
       Dictionary<T, T> seen = new Dictionary<T, T>();
       foreach (var item in items)
       {
           if (!seen.ContainsKey(item))
           {
               seen.Add(item, item);
               yield return item;
           }
       }
   }
   /// <summary>
   /// 获取Vip等级
   /// </summary>
   public static int getVipLevel(int chongzhi)
   {
       // Rows are checked in config order, and the result is one below the Level of the first row
       // whose monery exceeds chongzhi. For example, if that row is Level 3, the result is 2. If
       // no row exceeds chongzhi, the result is 10.
       List<Dictionary<string, string>> l = GameConfig.Instance.mVipprivilege.getLines();
       foreach (var v in l)
       {
           int chongNum = int.Parse(v["monery"]);
           if (chongzhi < chongNum)
           {
               return int.Parse(v["Level"]) - 1;
           }
       }
       return 10;
   }

   public static int getVipMonery(int level)
   {
       Dictionary<string, string> d = GameConfig.Instance.getTequanVipByID(level);
       int mone = int.Parse(d["monery"]);
       return mone;
   }
   public static string getVipfuliStr(int level)
   {
       Dictionary<string, string> d = GameConfig.Instance.getTequanVipByID(level);
       return d["mProStr"];
   }
   /// <summary>
   /// Only logs whether a time save succeeded; it fits a callback taking a bool.
   /// </summary>
   public static void Back(bool istrue)
   {
       if (istrue)
       {
           Debug.Log("时间保存成功");
       }
       else
       {
           Debug.Log("时间未保存");
       }
   }

   /// <summary>
   /// 在一个tr上显示一个数值叠加效果
   /// </summary>
   public static void MakeFont(Color color,Transform tr, BigNumber mMoney)
   {
       // The pooled text object becomes a sibling of tr at tr's local position and goes away
       // through AutoDestroy after 1.5 seconds.
       GameObject go = poolManger.instance.Get("jinbiObj", "Fonts/") as GameObject;
       go.transform.parent = tr.parent;
       go.transform.localScale = UnityEngine.Vector3.one;
       go.transform.localPosition = tr.localPosition;
       go.GetComponent<HUDText>().Add(mMoney.ToString(), color,-0.5f);
       go.GetComponent<AutoDestroy>().SetRet(false);
       go.GetComponent<AutoDestroy>().time = 1.5f;
   }
  public static GameObject CreateObjByUItem<T, E>(Transform parent_tr, GameObject obj, E e) 
      where T:Component 
      where E : class
    {
        GameObject newobj = GameObject.Instantiate(obj) as GameObject;
        newobj.transform.parent = parent_tr;
        newobj.transform.localScale = Vector3.one;
        newobj.transform.localPosition = Vector3.zero;
        newobj.SetActive(true);
        T baseobj = newobj.AddComponent<T>();
        Type type = baseobj.GetType();
        // T must have a public instance method named Init; otherwise method is null and Invoke
        // throws. The single object e is passed as its only argument.
        MethodInfo method = type.GetMethod("Init", BindingFlags.Public | BindingFlags.Instance);
        method.Invoke(baseobj, new object[] { e });
        return newobj;
    }
}
