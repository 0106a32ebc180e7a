/// <summary>
/// Computes the hero's base attack and money per level, and raises change notifications. Each level
/// multiplies the previous one by a fixed factor through BigNumber times float, so level n is the
/// base times the factor to the power n-1, rounded up along the way; level 1 or less returns the
/// base. getAllLevelAttack sums levels 1 to n, and getLevelMoneyFromRange sums levels b to e
/// inclusive. Each change method invokes its delegate only when something is subscribed.
/// GlobalPropEvent is static, so all instances share it, and DataChange is an empty hook for
/// subclasses.
/// </summary>
public class BaseProperty
{
    //基础英雄属性

    protected BigNumber mBaseAttack = new BigNumber(1, 0);
    protected BigNumber basemoney = new BigNumber(2, 0);
    protected float baseattackscale = 1.04f;
    protected float basemoneyscale = 1.075f;

    public delegate void MoneyEventHandler();
    public MoneyEventHandler MoneyEvent;

    public delegate void VipChongzhiEventHandler();
    public VipChongzhiEventHandler VipMoneryEvent;

    public delegate void PropDicEventHandler();
    public PropDicEventHandler PropDicEvent;

    public delegate void ZuanshiEventHandler();
    public ZuanshiEventHandler ZuanshiEvent;

    public delegate void ZhoukaEventHandler();
    public ZhoukaEventHandler ZhoukaEvent;

    public delegate void BaoxiangEventHandler();
    public BaoxiangEventHandler BaoxiangEvent;

    public delegate void SelfProEventHandler();
    public SelfProEventHandler SelfPropEvent;
    public static GlobalProEventHandler GlobalPropEvent;
    public delegate void GlobalProEventHandler();

    /// <summary>
    /// 获取N层总的基础属性
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public BigNumber getAllLevelAttack(int level)
    {
        BigNumber levelAttack = new BigNumber(mBaseAttack);
        BigNumber allAttack = new BigNumber(mBaseAttack);
        for (int i = 1; i < level; i++)
        {
            levelAttack *= this.baseattackscale;
            allAttack += levelAttack;
        }
        return allAttack;
    }

    public BigNumber getLevelAttack(int level)
    {
        BigNumber temp = new BigNumber(mBaseAttack);
        for (int i = 1; i < level; i++)
        {
            temp *= this.baseattackscale;
        }
        return temp;
    }

    public BigNumber getLevelMoney(int level)
    {
        BigNumber temp = new BigNumber(basemoney);
        for (int i = 1; i < level; i++)
        {
            temp *= this.basemoneyscale;
        }
        return temp;
    }

    public float getMoneyscale()
    {
        return this.basemoneyscale;
    }

    public BigNumber getLevelMoneyFromRange(int b, int e)
    {
        BigNumber levelMoney = getLevelMoney(b);
        BigNumber allMoney = new BigNumber(levelMoney);
        for (int i = b ;i < e; i++)
        {
            levelMoney *= this.basemoneyscale;
            allMoney += levelMoney;

        }
        return allMoney;
    }

    public void changeMoney()
    {
        if (MoneyEvent != null)
        {
            MoneyEvent();
        }
    }

    public void changgeVipChongzhi()
    {
        if (VipMoneryEvent != null)
        {
            VipMoneryEvent();
        }
    }



    public void changeProp()
    {
        if (PropDicEvent != null)
        {
            PropDicEvent();
        }
    }



    public void changeZuanshi()
    {
        if(ZuanshiEvent != null)
        {
            ZuanshiEvent();
        }
    }


    public void changeZhoukaState()
    {
        if(ZhoukaEvent != null)
        {
            ZhoukaEvent();
        }
    }

    public void changeBaoxiangNum()
    {
        if(BaoxiangEvent != null)
        {
            BaoxiangEvent();
        }
    }

    public void changeSelfPro()
    {
        if (SelfPropEvent != null)
        {
            SelfPropEvent();
        }
    }

    public static void changeGlobalfPro()
    {
        if (GlobalPropEvent != null)
        {
            GlobalPropEvent();
        }
    }

    public virtual void DataChange()
    {
    }
}
