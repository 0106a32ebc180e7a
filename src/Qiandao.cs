/*
 * Parses a config row whose "get" field is "proId-num"; for "3-100" the prop ID is 3 and the count
 * 100, while ID and icon are read on each call.
 */
using UnityEngine;
using System.Collections.Generic;



public class Qiandao
{
    Dictionary<string, string> dic;
    int num;
    int qiandao_proId;

    public Qiandao(Dictionary<string,string> dic)
    {
        this.dic = dic;
        string[] get = dic["get"].Split('-');
        qiandao_proId = int.Parse(get[0]);
        num = int.Parse(get[1]);
    }
    public int getNum() { return num; }
    public int getQiandao_proid() { return qiandao_proId; }
    public int getId() { return int.Parse(dic["ID"]); }
    public string getIcon() {return dic["icon"]; }
}
