/*
 * Shows one Gift's icon, name and description; Init maps gift IDs 1, 2 and 3 to the onyuan,
 * shouchong and Vip fuliTypes.
 */
using UnityEngine;

public class GiftItem : UIBase {
	
    private fuliType type;
	private Gift gif;
	private UITexture touxiang_texture;
	private UILabel shuoming_label;
	private UILabel daoju_name;

	protected override void OnStart()
    {
        touxiang_texture = mBind.getUI<UITexture>(0);
        daoju_name = mBind.getUI<UILabel>(1);
        shuoming_label = mBind.getUI<UILabel>(2);
        RefreshData();
    }

	public void Init(Gift gift)
	{
		gif = gift;

        // Any other ID leaves type unchanged, which on a fresh item is the enum's zero value.
        switch(gif.getID())
        {
            case 1:
                type = fuliType.onyuan;
                break;
            case 2:
                type = fuliType.shouchong;
                break;
            case 3:
                type = fuliType.Vip;
                break;
        }
    }
	
    public override void RefreshData()
    {
		if(mBind)
		{
			touxiang_texture.mainTexture = Resources.Load("Shop/"+gif.getIcon()) as Texture;
			shuoming_label.text = gif.getDec();
			daoju_name.text = gif.getName();
		}
    }
	
	private void OnGet()
	{
	}

}
