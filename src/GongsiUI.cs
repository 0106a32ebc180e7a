/*
 * After three seconds, shows the loadingjiemian UI and destroys this object.
 */
using UnityEngine;

public class GongsiUI : UIBase {

    protected override void OnStart()
    {
        Invoke("OnLoading",3f);
    
    }
    private void OnLoading()
    {
        Common.ShowUIPer("loadingjiemian");
        Destroy(this.gameObject);
    }
    
}
