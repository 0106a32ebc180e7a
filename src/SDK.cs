/*
 * Connects in-game purchases to CmBillingAndroid and routes each result back to the caller. SDKPay
 * stores the caller's callback under the item id in a static dictionary and starts billing. The
 * result later comes in through OnBillingResult or one of the PayResultN handlers. Every path ends
 * in payBack, which on success sends message 8019 to the server and then runs and removes the
 * stored callback. MsgBack applies the server's reply to Role.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SDK : MonoBehaviour
{
    /// <summary>
    /// Holds pending purchase callbacks keyed by item id, one entry per id, so a second SDKPay for
    /// the same id replaces the earlier callback.
    /// </summary>
    static Dictionary<string, CallBack0_Arg1<bool>> mBackFun = new Dictionary<string, CallBack0_Arg1<bool>>();
    public static long getSDKUserID()
    {
        return Role.Instance.DBID;
    }

    /// <summary>
    /// Expects "id|status", with the item id in field 0 and the status in field 1. A status of "3"
    /// does nothing and leaves the callback pending. Any other status counts as success, so "5|0"
    /// calls payBack("5", true). A string with no '|' makes a[1] throw.
    /// </summary>
    void OnBillingResult(string result)
    {
        Debug.Log("BillingResult=" + result);

        string[] a = result.Split('|');
        if ("3" == a[1])
        {
        }
        else
        {
            payBack(a[0], true);
        }
    }

    /// <summary>
    /// A null callback is allowed, and then only the server update happens on success. When
    /// GetActivateFlag already reports the id as set, no billing starts and the callback stays
    /// stored until a later result arrives for that id.
    /// </summary>
    public static void SDKPay(string id, CallBack0_Arg1<bool> fun = null)
    {
        if (mBackFun.ContainsKey(id))
        {
            mBackFun[id] = fun;
        }
        else
        {
            mBackFun.Add(id, fun);
        }

        if (!CmBillingAndroid.Instance.GetActivateFlag(id))
        {
            Debug.Log("begin pay");
            // The last two arguments are the strings "zhujiemianUI" and "OnBillingResult", and the
            // latter matches this class's result handler.
            CmBillingAndroid.Instance.DoBilling(true, true, id, null, "zhujiemianUI", "OnBillingResult");
            Debug.Log("end pay");
        }
        else
        {
        }
    }

    /// <summary>
    /// Forwards only successes; a false value is dropped and leaves any stored callback in place.
    /// </summary>
    private static void SDKPayCheckback(string id, bool v)
    {
        if (v)
        {
            payBack(id, true);
        }
    }

    public static void Init()
    {
        CmBillingAndroid.Instance.InitializeApp();
    }

    public static void Exit()
    {
        CmBillingAndroid.Instance.ExitWithUI();
    }

    /// <summary>
    /// On success the server receives the id minus one, so id "3" goes out as 2. A non-numeric id
    /// makes int.Parse throw before the callback runs. The callback gets the result even on failure
    /// and is then removed, so a repeated result for the same id reaches no callback.
    /// </summary>
    static void payBack(string id, bool v)
    {
        if (v)
        {
            GNetWork.Instance.sendMsg(8019, int.Parse(id) - 1, new CallBack0_Arg2<object, int>(MsgBack));
        }
        if (mBackFun.ContainsKey(id))
        {
            if (mBackFun[id] != null)
            {
                mBackFun[id].excute(v);

            }

            mBackFun.Remove(id);
        }

    }


    /// <summary>
    /// Reads the reply as nested ArrayLists. Element 0 becomes Zhuanshi, and element 1 is a list
    /// whose items 0, 2 and 3 set Chongzhi, VipGifDays and VipGifState; item 1 is not read.
    /// </summary>
    static void MsgBack(object msg, int backID)
    {
        var temp = msg as ArrayList;
        Role.Instance.Zhuanshi = System.Convert.ToInt32(temp[0]);
        ArrayList chongzhiInfo = temp[1] as ArrayList;
        Role.Instance.Chongzhi = System.Convert.ToInt32(chongzhiInfo[0]);
        Role.Instance.VipGifDays = System.Convert.ToInt32(chongzhiInfo[2]);
        Role.Instance.VipGifState = System.Convert.ToInt32(chongzhiInfo[3]);
    }

    /// <summary>
    /// Each PayResultN handler reports one fixed id, here "0", and counts the payment as successful
    /// only when getResultCode returns "0".
    /// </summary>
    void PayResult0(string result)
    {
        Debug.Log("------------PayResult0=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result0 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result0 = 失败" + getSDKUserID();
        }
        payBack("0", getResultCode(result) == "0");

    }

    void PayResult1(string result)
    {
        Debug.Log("------------PayResult1=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result0 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result0 = 失败" + getSDKUserID();
        }
        payBack("1", getResultCode(result) == "0");
    }

    void PayResult2(string result)
    {
        Debug.Log("------------PayResult2=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result2 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result2 = 失败" + getSDKUserID();
        }
        // Same pattern as PayResult0, reporting id "2".
        payBack("2", getResultCode(result) == "0");
    }

    void PayResult3(string result)
    {
        Debug.Log("------------PayResult3=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result3 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result3 = 失败" + getSDKUserID();
        }
        payBack("3", getResultCode(result) == "0");
    }

    void PayResult4(string result)
    {
        Debug.Log("------------PayResult4=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result4 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result4 = 失败" + getSDKUserID();
        }
        payBack("4", getResultCode(result) == "0");
    }

    void PayResult5(string result)
    {
        Debug.Log("------------PayResult5=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result5 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result5 = 失败" + getSDKUserID();
        }
        payBack("5", getResultCode(result) == "0");
    }

    void PayResult6(string result)
    {
        Debug.Log("------------PayResult6=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result6 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result6 = 失败" + getSDKUserID();
        }
        payBack("6", getResultCode(result) == "0");
    }

    void PayResult7(string result)
    {
        Debug.Log("------------PayResult7=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result7 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result7 = 失败" + getSDKUserID();
        }
        // Same pattern, reporting id "7".
        payBack("7", getResultCode(result) == "0");
    }
    void PayResult8(string result)
    {
        Debug.Log("------------PayResult8=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result8 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result8 = 失败" + getSDKUserID();
        }
        payBack("8", getResultCode(result) == "0");
    }
    void PayResult9(string result)
    {
        Debug.Log("------------PayResult9=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result9 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result9 = 失败" + getSDKUserID();
        }
        payBack("9", getResultCode(result) == "0");
    }
    void PayResult10(string result)
    {
        Debug.Log("------------PayResult10=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result10 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result10 = 失败" + getSDKUserID();
        }
        payBack("10", getResultCode(result) == "0");
    }
    void PayResult11(string result)
    {
        Debug.Log("------------PayResult11=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result11 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result11 = 失败" + getSDKUserID();
        }
        // Same pattern, reporting id "11".
        payBack("11", getResultCode(result) == "0");
    }

    void PayResult12(string result)
    {
        Debug.Log("------------PayResult10=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result12 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result12 = 失败" + getSDKUserID();
        }
        payBack("12", getResultCode(result) == "0");
    }

    void PayResult13(string result)
    {
        Debug.Log("------------PayResult10=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result13 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result13 = 失败" + getSDKUserID();
        }
        payBack("13", getResultCode(result) == "0");
    }

    void PayResult14(string result)
    {
        Debug.Log("------------PayResult10=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result14 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result14 = 失败" + getSDKUserID();
        }
        payBack("14", getResultCode(result) == "0");
    }

    void PayResult15(string result)
    {
        Debug.Log("------------PayResult10=" + result);
        string tishi;
        if (getResultCode(result) == "0")
        {
            tishi = "pay result15 = 成功" + getSDKUserID();
        }
        else
        {
            tishi = "pay result15 = 失败" + getSDKUserID();
        }
        // Same pattern, reporting id "15".
        payBack("15", getResultCode(result) == "0");
    }

    /// <summary>
    /// Takes the single character at index 11 of the raw result, so a result whose twelfth
    /// character is '0' counts as success. Strings shorter than twelve characters throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    string getResultCode(string result)
    {
        string str = result.Substring(11, 1);
        return str;
    }
}
