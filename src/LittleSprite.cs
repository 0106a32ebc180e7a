/*
 * Small icon-and-count cell. Init stores a texture name and a number, and RefreshData loads that
 * texture from Resources under Shop/ and writes the number into the label.
 */
using UnityEngine;

public class LittleSprite : UIBase {

    private UITexture texture;
    private UILabel label;
    private string texturename;
    private int num;

    protected override void OnStart()
    {
        texture = mBind.getUI<UITexture>(0);
        label = mBind.getUI<UILabel>(1);
        RefreshData();
    }

    public void Init(string texturename, int num)
    {
        this.texturename = texturename;
        this.num = num;
        RefreshData();
    }
    public override void RefreshData()
    {
        if(mBind)
        {
            texture.mainTexture = Resources.Load("Shop/"+texturename) as Texture;
            label.text = num.ToString();
        }
    }

}
