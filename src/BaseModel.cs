/*
 * Loads the prefab at Resources path "Model/" plus the given name, instantiates it, and keeps its
 * BaseController, searching children when the root has none.
 */
using UnityEngine;

public class BaseModel {

    public BaseController baseController;
    private GameObject baseobj;
     public BaseModel(string name){
        baseobj = Object.Instantiate(Resources.Load("Model/"+name)) as GameObject;
        baseController = baseobj.GetComponent<BaseController>();
         if(baseController == null){
            baseController=baseobj.GetComponentInChildren<BaseController>();
         }

    }
    public void SetData() { }
    public GameObject getBaseGameObject() {
        return baseobj;
    }
}
