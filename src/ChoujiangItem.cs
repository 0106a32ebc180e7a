/// <summary>
/// Item view that shows a Choujiang's icon on its bound sprite.
/// </summary>
public class ChoujiangItem : UIBase {

    private UISprite sprite;
    public Choujiang choujiang;

    /// <summary>
    /// choujiang must be set, through Init or the public field, before this runs.
    /// </summary>
    protected override void OnStart() {
        sprite = mBind.getUI<UISprite>(0);
        sprite.spriteName = choujiang.getIcon();
    }

    public void Init(Choujiang choujiang) { 
        this.choujiang = choujiang;
        UnityEngine.Debug.Log(choujiang.getIcon());
    }

}
