using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class poolManger : MonoBehaviour {
    public static poolManger instance;
    public static Dictionary<string, ArrayList> pool = new Dictionary<string,ArrayList>();

    // Use this for initialization
    void Start () {
        instance = this;
    }

    public Object  Get(string prefabName,string path)
    {
        string nameww = prefabName + "(Clone)";
        Object result;
        if (pool.ContainsKey(nameww) && pool[nameww].Count>0)
        {
            var temp = pool[nameww];
            result= temp[0] as Object;
            temp.RemoveAt(0);
        }
        else
        {
             result = Instantiate(Resources.Load(path + prefabName));
        }
        return result;
    }

    public Object Get(GameObject preobj)
    {
        string nameww = preobj.name + "(Clone)";
        Object result;
        if (pool.ContainsKey(nameww) && pool[nameww].Count > 0)
        {
            var temp = pool[nameww];
            result = temp[0] as Object;
            temp.RemoveAt(0);
          
        }
        else
        {
            result = Instantiate(preobj);
        }
        return result;
    }

    public Object Reture(GameObject g)
    {
        string nameww = g.name;
        if (pool.ContainsKey(nameww))
        {
            var a = pool[nameww];
            a.Add(g);
        }
        else 
        {
            var list= new ArrayList();
            list.Add(g);
            pool[nameww]=list;
        }
        g.SetActive(false);
        return g;
     
    }
}
