/*
 * Keeps one running tally per achievement category as BigNumber values in a singleton created on
 * first use, and raises AchievementEvent when a tally is replaced through its property setter.
 * Achievement code looks up a tally by numeric id through getValueByAcID. Save and Init write the
 * tallies into a Hashtable and read them back as named entries through Serialize. Listeners get no
 * arguments, so they must read back whichever tallies they need. The first read of Instance calls
 * Role.Instance, so the role must be usable before then.
 */
using UnityEngine;
using System.Collections;

public class AchievementData1{
    /// <summary>
    /// Multicast callback with no arguments. Each property setter calls it after storing the new
    /// value, so a subscriber runs once per assignment, including the property assignments made by
    /// Init.
    /// </summary>
    public AchievementDlegate AchievementEvent;

    private static AchievementData1 instance;
    /// <summary>
    /// The constructor is private so that the only instance comes from Instance. The setters used
    /// here call ChangeAchievement, but no one can have subscribed yet, so nothing is notified.
    /// Most tallies start at BigNumber(0,0), while the two seeded from Role take on state the role
    /// already has.
    /// </summary>
    private AchievementData1()
    {
        MonsterCount = new BigNumber(0,0);
        BossCount = new BigNumber(0,0);
        Monery = new BigNumber(0,0);
        Checkpoint = new BigNumber(0,0);
        ShengwuCount = new BigNumber(Role.Instance.ShengWuMoney);
        // Sets the field directly rather than the property, starting from the current count of
        // Role's mShengWu collection.
        shenqiCount = new BigNumber(Role.Instance.mShengWu.Count);
        AttackBySeconds = new BigNumber(0,0);
        OnclickCount = new BigNumber(0,0);
        ZhuanshenCount = new BigNumber(0,0);
        RoleLevelCount = new BigNumber(0,0);
        useSkillCount = new BigNumber(0,0);
        openBiaoxiangCount = new BigNumber(0,0);
        openJinglinCount = new BigNumber(0,0);
        thumpCount = new BigNumber(0,0);
    }
    public void ChangeAchievement()
    {
        // The null check avoids a NullReferenceException when nobody has subscribed.
        if (this.AchievementEvent != null)
        {
            this.AchievementEvent();
        }
    }
    /// <summary>
    /// The instance is created on first read and reused after that. Nothing resets it, so tallies
    /// last for the life of the process unless Init overwrites them.
    /// </summary>
    public static AchievementData1 Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new AchievementData1();
            }
            return instance;
        }
    }

    private BigNumber monsterConut;
    public BigNumber MonsterCount
    {
        // Every tally property follows this pattern of store, then notify. Only assignment
        // triggers the notification, and the getter just returns the stored reference.
        set 
        {
            monsterConut = value;
            this.ChangeAchievement();
        }
        get 
        {
            return monsterConut;
        }
    }

    private BigNumber bossCount;
    public BigNumber BossCount
    {
        set {
            bossCount = value;
            this.ChangeAchievement();
        }
        get { return bossCount; }
    }

    private BigNumber monery;
    public BigNumber Monery
    {
        set {
            monery = value;
            this.ChangeAchievement();
        }
        get { return monery; }
    }

    private BigNumber checkpoint;
    public BigNumber Checkpoint
    {
        set
        {
            checkpoint = value;
            this.ChangeAchievement();
        }
        get { return checkpoint; }
    }

    private BigNumber shengwuCount;
    public BigNumber ShengwuCount
    {
        set {
            shengwuCount = value;
            this.ChangeAchievement();
        }
        get { return shengwuCount; }
    }

    private BigNumber shenqiCount;
    public BigNumber ShenqiCount
    {
        set {
            shenqiCount = value;
            this.ChangeAchievement();
        }
        get { return shenqiCount; }
    }

    private BigNumber attackBySeconds;
    public BigNumber AttackBySeconds
    {
        set {
            attackBySeconds = value;
            this.ChangeAchievement();
        }
        get { return attackBySeconds; }
    }

    private BigNumber onclickCount;
    public BigNumber OnclickCount
    {
        set {
            onclickCount = value;
            this.ChangeAchievement();
        }
        get { return onclickCount; }
    }

    private BigNumber zhuanshenCount;
    public BigNumber ZhuanshenCount
    {
        set {
            zhuanshenCount = value;
            this.ChangeAchievement();
        }
        get { return zhuanshenCount; }
    }

    private BigNumber roleLevelCount;
    public BigNumber RoleLevelCount
    {
        set {
            roleLevelCount = value;
            this.ChangeAchievement();
        }
        get { return roleLevelCount; }
    }

    private BigNumber useSkillCount;
    public BigNumber UseSkillCount
    {
        set {
            useSkillCount = value;
            this.ChangeAchievement();
        }
        get { return useSkillCount; }
    }

    private BigNumber openBiaoxiangCount;
    public BigNumber OpenBiaoxiangCount
    {
        set {
            openBiaoxiangCount = value;
            this.ChangeAchievement();
        }
        get { return openBiaoxiangCount; }
    }

    private BigNumber openJinglinCount;
    public BigNumber OpenJinglinCount
    {
        set {
            openJinglinCount = value;
            this.ChangeAchievement();
        }
        get { return openJinglinCount; }
    }

    private BigNumber thumpCount;
    public BigNumber ThumpCount
    {
        set {
            thumpCount = value;
            this.ChangeAchievement();
        }
        get { return thumpCount; }
    }

    /// <summary>
    /// Maps an achievement id to its tally, from 1 for MonsterCount through 14 for thumpCount, in
    /// declaration order. For example, id 9 returns ZhuanshenCount. Any other id, including 0 or a
    /// negative one, yields null, so callers must check the result before using it.
    /// </summary>
    public BigNumber getValueByAcID(int id)
    {
        switch (id)
        {
            case 1:
                return this.MonsterCount;
            case 2:
                return this.BossCount;
            case 3:
                return this.Monery;
            case 4:
                return this.Checkpoint;
            case 5:
                return this.ShengwuCount;
            case 6:
                return this.ShenqiCount;
            case 7:
                return this.AttackBySeconds;
            case 8:
                return this.OnclickCount;
            case 9:
                return this.ZhuanshenCount;
            case 10:
                return this.RoleLevelCount;
            case 11:
                // Ids 11 to 14 return the backing fields, which hold the same objects their
                // properties return.
                return this.useSkillCount;
            case 12:
                return this.openBiaoxiangCount;
            case 13:
                return this.openJinglinCount;
            case 14:
                return this.thumpCount;
            default:
                return null;
        }
    }

    public void Save(Hashtable data)
    {
        // Each tally is written under a key matching its name, and Init reads the same keys back,
        // so renaming a key here needs the same change there. ShengwuCount has no key, so it keeps
        // the value seeded from Role.
        Serialize.setBigNumberToHashtable(data, "MonsterCount", MonsterCount);
        Serialize.setBigNumberToHashtable(data, "BossCount", BossCount);
        Serialize.setBigNumberToHashtable(data, "Monery", Monery);
        Serialize.setBigNumberToHashtable(data, "Checkpoint", Checkpoint);
        Serialize.setBigNumberToHashtable(data, "shenqiCount", shenqiCount);
        Serialize.setBigNumberToHashtable(data, "AttackBySeconds", AttackBySeconds);
        Serialize.setBigNumberToHashtable(data, "OnclickCount", OnclickCount);
        Serialize.setBigNumberToHashtable(data, "ZhuanshenCount", ZhuanshenCount);
        Serialize.setBigNumberToHashtable(data, "RoleLevelCount", RoleLevelCount);
        Serialize.setBigNumberToHashtable(data, "useSkillCount", useSkillCount);
        Serialize.setBigNumberToHashtable(data, "openBiaoxiangCount", openBiaoxiangCount);
        Serialize.setBigNumberToHashtable(data, "openJinglinCount", openJinglinCount);
        Serialize.setBigNumberToHashtable(data, "thumpCount", thumpCount);
    }

    public void Init(Hashtable map)
    {
        // The four assignments here and the four from AttackBySeconds to RoleLevelCount go through
        // properties, so they raise AchievementEvent eight times in total. The remaining five
        // assign fields and raise no event.
        MonsterCount = Serialize.getBigNumberFromHashtable(map, "MonsterCount");
        BossCount = Serialize.getBigNumberFromHashtable(map, "BossCount");
        Monery = Serialize.getBigNumberFromHashtable(map, "Monery");
        Checkpoint = Serialize.getBigNumberFromHashtable(map, "Checkpoint");
        shenqiCount = Serialize.getBigNumberFromHashtable(map, "shenqiCount");
        AttackBySeconds = Serialize.getBigNumberFromHashtable(map, "AttackBySeconds");
        OnclickCount = Serialize.getBigNumberFromHashtable(map, "OnclickCount");
        ZhuanshenCount = Serialize.getBigNumberFromHashtable(map, "ZhuanshenCount");
        RoleLevelCount = Serialize.getBigNumberFromHashtable(map, "RoleLevelCount");
        useSkillCount = Serialize.getBigNumberFromHashtable(map, "useSkillCount");
        openBiaoxiangCount = Serialize.getBigNumberFromHashtable(map, "openBiaoxiangCount");
        openJinglinCount = Serialize.getBigNumberFromHashtable(map, "openJinglinCount");
        thumpCount = Serialize.getBigNumberFromHashtable(map, "thumpCount");
    }

    /// <summary>
    /// Signature for AchievementEvent, with no parameters and no return value.
    /// </summary>
    public delegate void AchievementDlegate();
}
