/*
 * A BaseProp subtype whose constructor and Play have empty bodies.
 */
using UnityEngine;

public class LibaoProp : BaseProp
{
    public LibaoProp(ShopItem item, Prop.PropType type)
    {

    }
    public void Play()
    { 

    }
}
