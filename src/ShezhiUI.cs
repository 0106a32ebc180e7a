/*
 * Settings panel that toggles music and sound through MusicManager, flips the Common.isShowNewHero
 * and Common.isShowFuhuoHero flags together with their check sprites, and opens the ShujujiemianUI
 * and duihuanlibaoUI panels. OnStart copies the two flags into the sprites' visibility, while the
 * music and sound labels keep whatever text the bound widgets start with.
 */
using UnityEngine;

public class ShezhiUI : UIBase {

	public static readonly string uiname = "shezhiUI";
	
	private UILabel music_label;
	private UILabel sound_label;
	private UISprite newhero_sprite;
	private UISprite fuhuo_sprite;
	
	protected override void OnStart ()
	{
		Debug.Log("进入游戏设置界面");
		music_label = mBind.getUI<UILabel>(0);
		sound_label = mBind.getUI<UILabel>(1);
		newhero_sprite = mBind.getUI<UISprite>(2);
		fuhuo_sprite = mBind.getUI<UISprite>(3);
		if(Common.isShowFuhuoHero)
		{
			fuhuo_sprite.enabled = true;
		}else{
			fuhuo_sprite.enabled = false;
		}
		if(Common.isShowNewHero)
		{
			newhero_sprite.enabled = true;
		}else{
			newhero_sprite.enabled = false;
		}
	}
	
	
	private void OnMusicSet()
	{
		Debug.Log("音乐设置");
		// The label text itself holds the state: "开" means on, so a tap turns music off; any other
		// text turns it on.
		if(music_label.text == "开")
		{
			music_label.text = "关";
			MusicManager.Instance.Isopenmusic = false;
		}else{
			music_label.text = "开";
			MusicManager.Instance.Isopenmusic = true;
		}
	}
	
	private void OnSound()
	{
		// Same label-as-state toggle as OnMusicSet, applied to Isopensound.
		if(sound_label.text =="开")
		{
			MusicManager.Instance.Isopensound = false;
			sound_label.text = "关";
		}else{
			MusicManager.Instance.Isopensound = true;
			sound_label.text = "开";
		}
	}
	
	private void OnTuiSong()
	{
		
	}
	
	private void OnDataStatistics()
	{
		Debug.Log("数据统计");
		MainUIGameObjectManage.Instance.ShowUI<ShujujiemianUI>(ShujujiemianUI.uiname);
	}
	
	private void OnLibao()
	{
		Debug.Log("礼包");
		MainUIGameObjectManage.Instance.ShowUI<duihuanlibaoUI>(duihuanlibaoUI.uiname);
	}
	
	private void OnNewHero()
	{
		// Flag and sprite change together so the check mark keeps matching Common.isShowNewHero;
		// OnFuhuo does the same for isShowFuhuoHero.
		if(Common.isShowNewHero)
		{
			Common.isShowNewHero = false;
			newhero_sprite.enabled = false;
		}else{
			Common.isShowNewHero = true;
			newhero_sprite.enabled = true;
		}
	}
	
	private void OnFuhuo()
	{
		if(Common.isShowFuhuoHero)
		{
			Common.isShowFuhuoHero = false;
			fuhuo_sprite.enabled = false;
		}else{
			Common.isShowFuhuoHero = true;
			fuhuo_sprite.enabled = true;
		}
	}
}
