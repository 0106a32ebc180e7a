/*
 * Tracks stage progress: the big stage, the small stage within it and the play mode. From these it
 * derives monster HP, gold, size, boss status, map and offline earnings. Changes to the big stage
 * or the mode raise curEvent or SelfPropEvent through the property setters. HP and gold grow
 * geometrically per big stage through BigNumber times float, and bosses get a multiplier set by
 * the stage's position in each group of five. Many values are scaled by per-mille bonuses from
 * Role.Instance.getAllEffectProperty().mPro. CreateMonster must run before GetGuaiwuName, because
 * it picks the monster row that the name comes from.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckpointProperty
{
    //当前大关
    public delegate void curBigguankaHandler();
	/// <summary>
	/// Every assignment raises curEvent, including the increment in GuanKaWin and the reset in
	/// Reset.
	/// </summary>
	public int mCurBigGuanKa{get{
			return _mCurBigGuanKa;
		}set{
			this._mCurBigGuanKa = value;
			ChangeCurGuanka();
		}}
    private int _mCurBigGuanKa = 1;

    public curBigguankaHandler curEvent;

    public void ChangeCurGuanka()
    {
        if (curEvent != null)
        {
            curEvent();
        }
    }
    //当前小关
    public int mCurSmallGuanKa = 0;

    //通关奖励小关系数
    private int mGuanKaScale = 10;

    public int GuanKaScale
    {
        get
        {
            // The number of small stages before the boss is reduced by a per-mille bonus and
            // floored: with mPro[23]=150 it is floor(10*0.85), which is 8.
            return Mathf.FloorToInt(this.mGuanKaScale * (1 - Role.Instance.getAllEffectProperty().mPro[23] * 1.0f / 1000));
        }
    }

    //怪物最大血量
    public BigNumber mMaxMonsterHp;

    //怪物当前血量
    public BigNumber mCurMonsterHp;

    //状态自由切换
    public TYPE mState;

    //10关基数
    protected float basehp = 29;

    protected float basemoney = 1;

    //10关倍数
    protected float basehpscale = 1.6f;

    protected float basemoneyscale = 1.6f;

    public int maxMap = 5;

    public string[] mapNames = new string[] { string.Empty,"世界之树 {0:D2}", "冰封王座 {0:D2}", "夜月森林 {0:D2}", "蛛网洞穴 {0:D2}", "肉山魔窟 {0:D2}" };

    //当前怪物
    private Dictionary<string, string> guaiwu = new Dictionary<string, string>();

    public int getMapID()
    {
        // Every five big stages share one map, cycling through maxMap maps: stages 1-5 give map 1,
        // 6-10 give map 2, and 26 wraps back to map 1.
        int id = (this.mCurBigGuanKa - 1) / 5 % this.maxMap;
        return id + 1;
    }

    public int getPreMapID()
    {
        // Uses the previous big stage. Integer division rounds toward zero, so stage 1 gives
        // (-1)/5 = 0, which is map 1.
        int id = (this.mCurBigGuanKa - 2) / 5 % this.maxMap;
        return id + 1;
    }

    public int getNextMapID()
    {
        // Uses the next big stage: stage 5 gives 5/5 = 1, which is map 2.
        int id = this.mCurBigGuanKa / 5 % this.maxMap;
        return id + 1;
    }


    //return 0为闯关
    //return 1为循环
    //Return 2为副本
    public enum TYPE
    {
        TYPE_CHONGGUAN = 0,
        TYPE_XUNHUAN = 1,
        TYPE_EVENT = 2
    };


    public delegate void SelfProEventHandler();
    public SelfProEventHandler SelfPropEvent;

    public void Reset()
    {
        this.mCurBigGuanKa = 1;
        this.mCurSmallGuanKa = 0;
        // Goes through the State setter, so Reset raises both curEvent and SelfPropEvent.
        this.State = TYPE.TYPE_CHONGGUAN;
    }

    public TYPE State
    {
        get
        {
            return mState;
        }
        set
        {
            mState = value;
            changeState();
        }
    }

    public GameObject CreateMonster()
    {
        // A time of 0 means the current fight is not a push-mode boss. In that case the monster is
        // taken from row 7 while BaoxiangguaiNum is positive.
        if (this.getMonsterTime() == 0 && Role.Instance.BaoxiangguaiNum > 0)
        {
            this.guaiwu = GameConfig.Instance.getGuaiwu(7);
        }
        else
        {
            // Random.Range with int arguments excludes the upper bound, so this picks a row from 1
            // to the line count.
            this.guaiwu = GameConfig.Instance.getGuaiwu(UnityEngine.Random.Range(1, GameConfig.Instance.mGuaiwu.getLines().Count + 1));
        }

        // The current HP starts as the same object as the max. The BigNumber operators return new
        // instances, so reassigning through them leaves the max unchanged, but writing its fields
        // directly would change both.
        this.mMaxMonsterHp = getMonsterHP();
        this.mCurMonsterHp = this.mMaxMonsterHp;
        
        // Loads the prefab named in the row's res field; the cast yields null if the asset is
        // missing or is not a GameObject.
        return Resources.Load("Model/guaiwu/" + this.guaiwu["res"]) as GameObject;
    }

    public float getMonsterTime()
    {
        if (this.State == TYPE.TYPE_CHONGGUAN)
        {
            if (mCurSmallGuanKa >= this.GuanKaScale)
            {
                // A push-mode boss has a 30-second limit extended by a per-mille bonus:
                // mPro[12]=200 gives 36 seconds.
                return 30 * (1 + (float)(Role.Instance.getAllEffectProperty().mPro[12]) / 1000);
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }

    }


    protected void changeState()
    {
        if (this.SelfPropEvent != null)
        {
            this.SelfPropEvent();
        }
    }

    public bool IsBoss()
    {
        // With a scale of 10, small stages 0-9 are normal monsters and stage 10 is the boss.
        return this.mCurSmallGuanKa >= this.GuanKaScale;
    }

    public int getCoinCount()
    {
        if (IsBoss())
        {
            return 10;
        }
        return 4;
    }

    /// <summary>
    /// In push mode, beating the boss moves to the next big stage with the small counter back at 0;
    /// any other win advances the small counter. Every mode then raises SelfPropEvent.
    /// </summary>
    public void GuanKaWin()
    {
        if (State == TYPE.TYPE_CHONGGUAN)
        {
            if (mCurSmallGuanKa >= this.GuanKaScale)
            {
                mCurBigGuanKa++;
                mCurSmallGuanKa = 0;
            }
            else
            {
                mCurSmallGuanKa++;
            }

            changeState();
        }
        else if (State == TYPE.TYPE_XUNHUAN)
        {
            changeState();
        }
        else
        {
            changeState();
        }
    }

    public void GuanKaLoss()
    {
        // Switches to loop mode without touching the counters, so the same big stage keeps being
        // played.
        State = TYPE.TYPE_XUNHUAN;
    }

    //得到怪物血量
    public BigNumber getMonsterHP()
    {
        if (this.State == TYPE.TYPE_CHONGGUAN)
        {
            if (mCurSmallGuanKa >= this.GuanKaScale)
            {
                // Boss HP is reduced by the per-mille bonus in mPro[13].
                return getBossLevelHP(mCurBigGuanKa) * (1 - (float)(Role.Instance.getAllEffectProperty().mPro[13]) / 1000);
            }
            else
            {
                return getLevelHP(mCurBigGuanKa);
            }

        }

        return getLevelHP(mCurBigGuanKa);
    }

    public BigNumber getMonsterMoney()
    {
        BigNumber money = null;
        if (this.State == TYPE.TYPE_CHONGGUAN)
        {
            if (mCurSmallGuanKa >= this.GuanKaScale)
            {
                // Boss gold uses mPro[21] and normal gold uses mPro[20]; both are also multiplied
                // by the mPro[16] and mPro[36] bonuses.
                money = getBossLevelMoney(mCurBigGuanKa) * (1 + Role.Instance.getAllEffectProperty().mPro[21] / 1000F) * (1 + Role.Instance.getAllEffectProperty().mPro[16] / 1000F) *
                    (1 + Role.Instance.getAllEffectProperty().mPro[36] / 1000F);
            }
            else
            {
                money = getLevelMoney(this.mCurBigGuanKa) * (1 + Role.Instance.getAllEffectProperty().mPro[20] / 1000F) * (1 + Role.Instance.getAllEffectProperty().mPro[16] / 1000F) *
                    (1 + Role.Instance.getAllEffectProperty().mPro[36] / 1000F);
            }

        }
        else
        {
            money = getLevelMoney(this.mCurBigGuanKa) * (1 + Role.Instance.getAllEffectProperty().mPro[20] / 1000F) * (1 + Role.Instance.getAllEffectProperty().mPro[16] / 1000F) *
                    (1 + Role.Instance.getAllEffectProperty().mPro[36] / 1000F);
        }

        // The roll is 1 to 999, so mPro[19]=50 gives 50 chances in 999 of ten times the gold.
        int randNumber = UnityEngine.Random.Range(1, 1000);
        if (randNumber <= Role.Instance.getAllEffectProperty().mPro[19])
        {
            money = money * 10;
        }

        return money;
    }

    public BigNumber getLevelHP(int level)
    {
        // HP is 29 times 1.6 per level, rounded up while the exponent is 0: level 2 gives 46.4,
        // which becomes 47, and level 3 gives 75.2, which becomes 76.
        BigNumber temp = new BigNumber(this.basehp, 0);

        for (int i = 1; i < level; i++)
        {
            temp *= this.basehpscale;
        }

        return temp;
    }

    public BigNumber getBossLevelHP(int level)
    {
        BigNumber temp = getLevelHP(level);

        float ratio = 1;
        // Every fifth big stage has the strongest boss, at ten times; stage 1 in each group is
        // twice, and stages 2 to 4 are four, six and seven times.
        switch (level % 5)
        {
            case 1:
                ratio = 2f;
                break;
            case 2:
                ratio = 4f;
                break;
            case 3:
                ratio = 6f;
                break;
            case 4:
                ratio = 7f;
                break;
            case 0:
                ratio = 10f;
                break;
        }

        return temp * ratio;
    }

    /// <summary>
    /// 怪物基础金钱计算
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public BigNumber getLevelMoney(int level)
    {
        // Gold starts at 1 and grows by 1.6 per level with the same rounding up, so level 2
        // already gives 2.
        BigNumber temp = new BigNumber(this.basemoney, 0);
        for(int i = 1; i < level; i++)
        {
            temp *= this.basemoneyscale;
        }

        return temp;
    }


    public BigNumber getBossLevelMoney(int level)
    {
        BigNumber temp = getLevelMoney(level);

        float ratio = 1;
        switch (level % 5)
        {
            case 1:
                ratio = 2f;
                break;
            case 2:
                ratio = 4f;
                break;
            case 3:
                ratio = 6f;
                break;
            case 4:
                ratio = 7f;
                break;
            case 0:
                ratio = 10f;
                break;
        }

        return temp * ratio;
    }

    /// <summary>
    /// 获取怪物模型大小，用以小怪物缩小一定比例
    /// </summary>
    /// <returns></returns>
    public float GetGuaiwuSize()
    {
        // The base size grows by 1/500 per big stage and is capped at 0.8.
        float s = 0.4f + this.mCurBigGuanKa / 500f;
        if (s > 0.8f)
        {
            s = 0.8f;
        }

        // Bosses are enlarged, by 0.2 on every fifth big stage and by 0.1 otherwise. For example,
        // a stage 10 boss gets (0.4+0.02+0.2)*140, which is 86.8.
        if (this.IsBoss())
        {
            if (this.mCurBigGuanKa % 5 == 0)
            {
                s += 0.2f;
            }
            else
            {
                s += 0.1f;
            }
        }

        return s * 140;
    }

    /// <summary>
    /// 得到怪物名字
    /// </summary>
    /// <returns></returns>
    public string GetGuaiwuName()
    {
        // The monster dictionary starts empty, so this throws until CreateMonster has chosen a
        // row.
        return this.guaiwu["name"];
    }


    /// <summary>
    /// 计算离线收益
    /// </summary>
    /// <param name="difftime"></param>
    /// <returns></returns>
    public BigNumber GetOfflineCoin(long difftime)
    {
        EffectProperty effect = Role.Instance.getAllEffectProperty();
        //1全当BOSS计算打，其余全按小怪计算
        //计算平均怪物价值
        int ratio = 1;
        // Absences shorter than 60 seconds earn nothing.
        if (difftime < 60)
        {
            return new BigNumber(0, 0);
        }

        switch (this.mCurBigGuanKa % 5)
        {
            case 1:
                ratio = 2;
                break;
            case 2:
                ratio = 4;
                break;
            case 3:
                ratio = 6;
                break;
            case 4:
                ratio = 7;
                break;
            case 0:
                ratio = 10;
                break;
        }

        // Monster HP divided by total attack, capped at 1, so difftime/perGuaiTime is never less
        // than difftime. For example, 100 HP against 400 attack gives 0.25, which is four kills
        // per second of absence.
        float perGuaiTime = this.getMonsterHP() / Role.Instance.getAllLevelAttack();
        if (perGuaiTime > 1)
        {
            perGuaiTime = 1;
        }

        // This blends GuanKaScale normal monsters with ratio-weighted boss value; the effect terms
        // are per mille. The bonuses are applied here, so the base money of the stage is scaled.
        float tempScale = (this.GuanKaScale * (1 + effect.mPro[20] / 1000f) + ratio * (1 + effect.mPro[21] / 1000f)) / (this.GuanKaScale + ratio) * (difftime / perGuaiTime) * (1 + effect.mPro[16] / 1000f);

        // With no bonuses and a scale of 10 and ratio of 2, the blend is 12/12 = 1, so the result
        // is the stage's base gold times difftime/perGuaiTime.
        return this.getLevelMoney(this.mCurBigGuanKa) * tempScale;
    }
	
		//英雄死亡概率
	public float getHeroDieprobability(float time){
		int ration = 1;
		switch (this.mCurBigGuanKa % 5)
        {
            case 1:
                ration = 2;
                break;
            case 2:
                ration = 4;
                break;
            case 3:
                ration = 6;
                break;
            case 4:
                ration = 7;
                break;
            case 0:
                ration = 10;
                break;
        }
		
		// The chance grows with the small stage and the boss ratio: small stage 5, ratio 10 and
		// time 1 give 0.05*10/5/1000, which is 0.0001.
		return (this.mCurSmallGuanKa / 100f)*ration*time/5f/1000;
	}

    public BigNumber getLevelby20Monery()
    {
        // Gold is taken from 20 big stages ahead of the current one and multiplied by 200.
        return this.getLevelMoney(this.mCurBigGuanKa + 20) * 200;
    }
}
