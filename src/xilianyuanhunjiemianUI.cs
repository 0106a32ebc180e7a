/*
 * Screen with no behaviour beyond what UIBase provides.
 */
using UnityEngine;

public class xilianyuanhunjiemianUI : UIBase
{

    protected override void OnStart()
    {

    }
}
