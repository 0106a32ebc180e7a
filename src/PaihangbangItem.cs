using UnityEngine;
using System.Collections;

/// <summary>
/// One ranking row; list holds [?, name, value] and rank is the zero-based rank.
/// </summary>
public class PaihangbangItem : UIBase {

	ArrayList list;
	int rank;

	public void Init(ArrayList list,int rank)
	{
		this.list = list;
		this.rank = rank;
		RefreshData();
		
	}

	protected override void  OnStart()
	{
		RefreshData();
	}

    public override void RefreshData()
    {
		if(mBind)
		{
			// Rank is shown one-based, e.g. rank 0 shows "1".
			mBind.getUI<UILabel>(0).text = (rank +1).ToString();
			mBind.getUI<UILabel>(1).text = list[1].ToString();
			mBind.getUI<UILabel>(2).text = list[2].ToString();
			// Ranks 1 to 3 get their own background, all others share the fourth.
			if(rank+1 ==1)
			{
				mBind.getUI<UISprite>(3).spriteName = "panghangbangdise1";
			}
			else if(rank +1 == 2)
			{
				mBind.getUI<UISprite>(3).spriteName = "panghangbangdise2";
			}
			else if(rank +1 == 3)
			{
				mBind.getUI<UISprite>(3).spriteName = "panghangbangdise3";
			}
			else
			{
				mBind.getUI<UISprite>(3).spriteName = "panghangbangdise4";
			}
				
		}
    }
}
