/*
 * Screen with no behaviour beyond what UIBase provides.
 */
using UnityEngine;

public class libaojiemianUI : UIBase {

    public static readonly string uiname = "libaojiemian";

    protected override void OnStart()
    {

    }
}
