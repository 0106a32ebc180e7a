/*
 * Screen with no logic of its own, opened after a code is accepted.
 */
using UnityEngine;

public class libaoduihuanchenggongjiemianUI : UIBase
{

    public static readonly string uiname = "libaoduihuanchenggongjiemian";

    protected override void OnStart()
    {
        
    }

}
