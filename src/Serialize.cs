/*
 * Unity component that owns the save-file location and turns Hashtables into files and back. Save
 * packs a message with GNetWork.PackOne, appends the lowercase hex MD5 of those packed bytes as a
 * second packed string, adds a position-dependent offset to every byte and writes the file.
 * loadFile reads the file through WWW, subtracts the same offsets, recomputes the hash and unpacks
 * both items with GMsgBase. Instance and the paths exist only after Awake, which also creates
 * data.data with starting values when it is missing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;

public class Serialize :MonoBehaviour{

    public static String LOCAL_RES_PATH;
    public static String LOCAL_RES_URL;

    private static Serialize instance;

    public static Serialize Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // The paths are set here, not in the constructor, where Unity allows no call to its API;
        // they must exist before haveData checks for the save file.
        LOCAL_RES_PATH = Application.persistentDataPath + "/";
        LOCAL_RES_URL = "file://" + LOCAL_RES_PATH;
        instance = this;
        if (!Instance.haveData("data.data")) {
            Hashtable ht = createNewRoleData();
            Save(ht, "data.data");
        }
    }

    private Hashtable createNewRoleData() {
        Hashtable ht = new Hashtable();
        // RoleName starts as a random int from 1 to 999999, because Random.Range with int bounds
        // excludes the maximum.
        ht.Add("RoleName", UnityEngine.Random.Range(1,1000000));
        ht.Add("RoleLevel", 1);
        ht.Add("BigGuanKa", 1);
        ht.Add("SmallGuanKa", 0);
        setBigNumberToHashtable(ht, "Money", new BigNumber(1, 0));
        ht.Add("ShengWuMoney", 0);
        ht.Add("Zhuanshi", 999999);
        return ht;
    }


    public void Save(object msg, string fileName) {
        MemoryStream ms = new MemoryStream();
        GNetWork.PackOne(ms, msg);

        //加密
        MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
        // GetBuffer can be longer than the written data, so the hash is limited to ms.Length.
        byte[] retVal = hasher.ComputeHash(ms.GetBuffer(), 0, Convert.ToInt32(ms.Length));
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < retVal.Length; i++) {
            sb.Append(retVal[i].ToString("x2"));
        }
        // "x2" gives a fixed 32-character lowercase string for the 16-byte hash, and loadFile
        // rebuilds it the same way before comparing.
        string md5 = sb.ToString();

        //把md5写入内存流中
        GNetWork.PackOne(ms, md5);

        //转移
        byte[] buf = ms.GetBuffer();
        for (int i = 0; i < Convert.ToInt32(ms.Length); i++) {
            // Since + binds tighter than <<, i is shifted left by 2 + (i + 75) / (i + 18): at i =
            // 0 the offset is 0, and at i = 1 it is 1 << 6 = 64. The byte cast keeps only the low
            // 8 bits, and loadFile subtracts the same values.
            byte temp = (byte)(i << 2 + (i + 75) / (i + 18));
            buf[i] += temp;
        }

        //写入文件
        FileStream f = new FileStream(LOCAL_RES_PATH + fileName, FileMode.Create);
        f.Write(buf, 0, Convert.ToInt32(ms.Length));
        f.Flush();
        f.Close();
        ms.Close();
    }


    public void GetData(String filename,CallBack0_Arg1<object> backFun) {
        // Returns immediately; the result reaches backFun only when the coroutine finishes on a
        // later frame.
        StartCoroutine(loadFile(filename, backFun));
    }


    private IEnumerator loadFile(String filename, CallBack0_Arg1<object> backFun) {       
        WWW www = new WWW(LOCAL_RES_URL + filename);
        yield return www;
        //解密
        byte[] tempBuffer = www.bytes;
        for (int i = 0; i < www.bytes.Length; i++) {
            byte temp = (byte)(i << 2 + (i + 75) / (i + 18));
            tempBuffer[i] -= temp;
        }

        //拆包
        MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
        // The hash covers every byte except the last 35, so the check passes only when those bytes
        // are exactly the packed hash string that Save appended.
        byte[] retVal = md5Hasher.ComputeHash(tempBuffer, 0, www.bytes.Length - 35);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < retVal.Length; i++) {
            sb.Append(retVal[i].ToString("x2"));
        }
        string md5Str = sb.ToString();
        GMsgBase msg = new GMsgBase(tempBuffer, www.bytes.Length, false);
        object pMsg = msg.getOne();
        string md5 = msg.getOne() as string;

        // On a mismatch, data.data is rebuilt with starting values and saved again, while any
        // other file is reported as null.
        if (md5 != md5Str) {
            if (filename == "data.data") {
                //如果不一样生成新的数据
                pMsg = createNewRoleData();
                Save(pMsg, "data.data");
            } else {
                pMsg = null;
            }
        }

        // backFun is optional; when given, it runs once with the message, a new role table or
        // null.
        if (backFun != null) {
            backFun.excute(pMsg);
        }
    }

    //检查本地文件是否存在
    public  bool haveData(string fileName) {
        if (File.Exists(LOCAL_RES_PATH + fileName)) {
            return true;
        }
        return false;
    }







    //从Hashtable中读取String
    public static String getStringFromHashtable(Hashtable ht,object key) {
        if (ht.ContainsKey(key)) {
            return ht[key] as String;
        }
        return String.Empty ;
    }

    //从Hashtable中读取int
    public static int getIntFromHashtable(Hashtable ht, object key) {
        if (ht.ContainsKey(key)) {
            return Convert.ToInt32(ht[key]);
        }
        return 0;
    }

    //从Hashtable中读取BigNumber
    public static BigNumber getBigNumberFromHashtable(Hashtable ht, object key) {
        if (ht.ContainsKey(key)) {
            // Values are lists of [head × 100, zero count], so 123 and 4 become BigNumber(1.23,
            // 4).
            ArrayList array = ht[key] as ArrayList;
            int head = Convert.ToInt32(array[0]);
            int zero = Convert.ToInt32(array[1]);			
            return new BigNumber(head*1f / 100, zero);
        }
        return new BigNumber(0, 0);
    }

    //把BigNumber写到Hashtable
    public static void setBigNumberToHashtable(Hashtable ht, object key, BigNumber v) {
        ArrayList array = new ArrayList();
        array.Add(Mathf.FloorToInt(v.mHeadNumber * 100));
        array.Add(v.mZeroNumber);
        // Hashtable.Add throws if the key is already present, so each key can be set only once per
        // table.
        ht.Add(key, array);
    }

	//把BigNumber写到Hashtable
	public static void setBigNumberToHashtable(Hashtable ht,string key, BigNumber v) {
		ArrayList array = new ArrayList();
		array.Add(Mathf.FloorToInt(v.mHeadNumber * 100));
		array.Add(v.mZeroNumber);
		ht.Add(key, array);
	}

    //从Hashtable中读取ArrayList
    public static ArrayList getArrayListFromHashtable(Hashtable ht, object key) {
        // A missing key yields a new empty list, but a present value of another type yields null
        // from the as cast.
        if (ht.ContainsKey(key)) {
            return ht[key] as ArrayList;
        }
        return new ArrayList();
    }

    //从Hashtable中读取Hashtable
    public static Hashtable getHashtableFromHashtable(Hashtable ht, object key) {
        if (ht.ContainsKey(key)) {
            return ht[key] as Hashtable;
        }
        return new Hashtable();
    }   

    void LateUpdate() {
        // Runs once per frame after every Update, so GNetWork.Instance must exist while this
        // component is active.
        GNetWork.Instance.Update();
    }
    
}
