/*
 * Abstract base for item views that fills nine shared widget fields from the binding.
 */
using UnityEngine;

public abstract class BaseItem :UIBase {

	protected UISprite base_touxiang;
	protected UILabel base_name;
	protected UILabel base_level;
	protected UILabel base_attack;
	protected UISprite onClick1_bg;
	protected UISprite onClick2_bg;
	protected UISprite onClick3_bg;
	
	protected UILabel base_nextMoenry_label;
	protected UILabel base_nextDmg_label;

	/// <summary>
	/// Reads bound UI slots 0 to 8 in a fixed order, so the binding must list its sprites and
	/// labels in exactly this order; the fields stay null until this runs.
	/// </summary>
	public void SetData(){
		this.base_touxiang = this.mBind.getUI<UISprite>(0);
		this.base_name = this.mBind.getUI<UILabel>(1);
		this.base_level = this.mBind.getUI<UILabel>(2);
		this.base_attack = this.mBind.getUI<UILabel>(3);
		this.onClick1_bg = this.mBind.getUI<UISprite>(4);
		this.onClick2_bg = this.mBind.getUI<UISprite>(5);
		this.onClick3_bg = this.mBind.getUI<UISprite>(6);
		this.base_nextMoenry_label = this.mBind.getUI<UILabel>(7);
		this.base_nextDmg_label = this.mBind.getUI<UILabel>(8);
		

	}

}
