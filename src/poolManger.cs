/*
 * Recycles GameObjects through a static dictionary keyed by clone name and shared by every
 * poolManger. Get hands out the oldest pooled object or instantiates a new one. Reture deactivates
 * an object and files it under its current name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class poolManger : MonoBehaviour {
    public static poolManger instance;
    public static Dictionary<string, ArrayList> pool = new Dictionary<string,ArrayList>();

    // Use this for initialization
    void Start () {
        // instance stays null until this Start runs.
        instance = this;
    }

    public Object  Get(string prefabName,string path)
    {
        // Unity names instantiated copies "<name>(Clone)", so this key matches what Reture files
        // returned clones under, provided the loaded asset is named prefabName.
        string cloneName = prefabName + "(Clone)";
        Object result;
        if (pool.ContainsKey(cloneName) && pool[cloneName].Count>0)
        {
            var pooled = pool[cloneName];
            // Pooled objects come back still inactive, so the caller must activate them.
            result= pooled[0] as Object;
            pooled.RemoveAt(0);
        }
        else
        {
             result = Instantiate(Resources.Load(path + prefabName));
        }
        return result;
    }

    public Object Get(GameObject preobj)
    {
        string cloneName = preobj.name + "(Clone)";
        Object result;
        if (pool.ContainsKey(cloneName) && pool[cloneName].Count > 0)
        {
            var pooled = pool[cloneName];
            result = pooled[0] as Object;
            pooled.RemoveAt(0);
          
        }
        else
        {
            result = Instantiate(preobj);
        }
        return result;
    }

    public Object Reture(GameObject g)
    {
        // Keyed by the object's current name, so a renamed object lands in a pool that Get never
        // looks up.
        string cloneName = g.name;
        if (pool.ContainsKey(cloneName))
        {
            var pooled = pool[cloneName];
            pooled.Add(g);
        }
        else 
        {
            var list= new ArrayList();
            list.Add(g);
            pool[cloneName]=list;
        }
        g.SetActive(false);
        return g;
     
    }
}
