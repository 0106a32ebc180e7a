/*
 * Shows one Activity's name and description in bound labels and, on click, branches on its ID,
 * logging only for ID 1.
 */
using UnityEngine;

public class ActivityItem : UIBase {
	
	private Activity activity;
	private UITexture texture;
	private UILabel name_label;
	private UILabel dec_label;

	protected override void OnStart()
    {
        texture = mBind.getUI<UITexture>(0);
        name_label = mBind.getUI<UILabel>(1);
        dec_label = mBind.getUI<UILabel>(2);

        // activity is read here without a null check, so Init must run before OnStart.
        name_label.text = activity.getName();
        dec_label.text = activity.getDec();

    }
	
	public void Init(Activity actity)
	{	
		activity = actity;
	}

    public override void RefreshData()
    {
		

	}
	
	private void OnClick()
	{
        int id = activity.getID();
        switch (id)
        {
            case 1:
                Debug.Log("活动1");
                break;
            default:
                break;
        }
	}
}
