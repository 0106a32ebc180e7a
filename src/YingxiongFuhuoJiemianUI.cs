/*
 * Shows the head image of each hero waiting in Role.Instance.mResHeroQueue, one per confirm tap.
 * Init sets the hero shown; OnQueDing dequeues the next one, and once the queue is empty it hides
 * the image, sets ZhujiemianUI.Instance.isShowFuhuoUI and closes.
 */
using UnityEngine;

public class YingxiongFuhuoJiemianUI : UIBase {
	
	public static readonly string uiname = "yingxiongfuhuojiemian";
	
	private UIGrid grid;
	
	private GameObject hero_texture;
	
	private Hero hero;
	
	protected override void OnStart ()
	{
		grid = mBind.getUI<UIGrid>(0);
		hero_texture = mBind.getObject<GameObject>(0);
		RefreshData();
	}
	
	public override void RefreshData ()
	{
		if(mBind)
		{
			hero_texture.GetComponent<UITexture>().mainTexture = Resources.Load("HeroHead/"+hero.getIcon()) as Texture;
			hero_texture.SetActive(true);
		}
	}
	
	public void Init(Hero hero)
	{
		this.hero = hero;
		RefreshData();
	}
	
	void OnQueDing()
	{
		// Dequeue removes each hero as it is shown, so the panel walks the queue only once.
		if(Role.Instance.mResHeroQueue.Count !=0)
		{
			Init(Role.Instance.mResHeroQueue.Dequeue());
		}else{
			hero_texture.SetActive(false);
			ZhujiemianUI.Instance.isShowFuhuoUI = true;
			OnClose();
		}
	}
	
	private void Createhero_texture()
	{
		GameObject notice = GameObject.Instantiate(hero_texture) as GameObject;
		notice.transform.parent = grid.transform;
		notice.transform.localScale = Vector3.one;
		notice.transform.localPosition = Vector3.zero;
		notice.SetActive(true);
	}
	
	private void DeleteGrid()
	{
		// DestroyImmediate removes the child at once, so childCount drops each pass and the loop
		// ends.
		while(grid.transform.childCount > 0)
		{
			DestroyImmediate(grid.transform.GetChild(0).gameObject);
		}
	}
}
