/*
 * Keeps fourteen achievement counters, numbered 1 to 14, in one shared instance created on first
 * use, and stores them through Serialize in AchievementData.data. Init sets every counter to zero.
 * If the file exists, Init then starts an asynchronous load whose callback, ReadData, later
 * overwrites the counters, so anything read between Init and that callback sees zeros. Save writes
 * the counters into a Hashtable keyed by each number as a string, getData looks one up by the
 * integer number, and ReadData reads the same string keys back. The three BigNumber counters are
 * stored as two-integer lists by Serialize's helpers.
 */
using System.Collections;

public class AchievementData {
    /// <summary>
    /// Filled on the first read of Instance and reused after that.
    /// </summary>
    private static AchievementData instance;

    //1、击杀怪物
    private int monsterCount;
    //2、击杀BOSS
    private int bossCount;
    //3、获得金币数量
    private BigNumber getMonery;
    //4、完成关卡数量
    private int guankaCount;
    //5、献祭圣物数量
    private int shengwuCount;
    //6、点亮神器图鉴数量
    private int shenqiCount;
    //7、总英雄攻击段
    private BigNumber getAllHeroAttack;
    //8、总英雄等级段'
    private BigNumber getAllLevelAttack;
    //9、累計轉生5次
    private int zhuanshenCount;
    //10、提升英雄等級
    private int levelCount;
    //11、使用技能數量
    private int useSkillcount;
    //12 打開寶箱數量
    private int openBaoxiangCount;
    //13 打開錦鯉寶箱數量
    private int jinlingbaoxiangCount;
    //14 統計重擊按鈕點擊次數
    private int thumpCount;

    public static AchievementData Instance {
        get {
            if (instance == null) {
                instance = new AchievementData ();
            }
            return instance;
        }
    }

    public int MonsterCount {
        get {
            return monsterCount;
        }
        set {
            monsterCount = value;
        }
    }

    public int BossCount {
        get {
            return bossCount;
        }
        set {
            bossCount = value;
        }
    }

    public BigNumber GetMonery {
        get {
            return getMonery;
        }
        set {
            getMonery = value;
        }
    }

    public int GuankaCount {
        get {
            return guankaCount;
        }
        set {
            guankaCount = value;
        }
    }

    public int ShengwuCount {
        get {
            return shengwuCount;
        }
        set {
            shengwuCount = value;
        }
    }

    public int ShenqiCount {
        get {
            return shenqiCount;
        }
        set  {
            shenqiCount = value;
        }
    }

    public BigNumber GetAllHeroAttack {
        get {
            return getAllHeroAttack;
        }
        set {
            // Role.Instance.getAllHeroAttack is called for its own effect before the store; the
            // value kept is the one assigned, not that call's result.
            Role.Instance.getAllHeroAttack ();
            getAllHeroAttack = value;
        }
    }

    public BigNumber GetAllLevelAttack {
        get {
            return getAllLevelAttack;
        }
        set {
            getAllLevelAttack = value;
        }
    }

    public int ZhuanshenCount {
        get {
            return zhuanshenCount;
        }
        set {
            zhuanshenCount = value;
        }
    }

    public int LevelCount {
        get {
            return levelCount;
        }
        set {
            levelCount = value;
        }
    }

    public int UseSkillcount {
        get {
            return useSkillcount;
        }
        set {
            useSkillcount = value;
        }
    }

    public int OpenBaoxiangCount {
        get {
            return openBaoxiangCount;
        }
        set {
            openBaoxiangCount = value;
        }
    }

    public int JinlingbaoxiangCount {
        get {
            return jinlingbaoxiangCount;
        }
        set {
            jinlingbaoxiangCount = value;
        }
    }

    public int ThumpCount {
        get {
            return thumpCount;
        }
        set {
            thumpCount = value;
        }
    }

    //保存
    public void Save() {
        // Keys are the counter numbers as strings, matching the keys ReadData reads; getData uses
        // the same numbers as integers.
        Hashtable ht = new Hashtable ();
        ht.Add ("1", monsterCount);
        ht.Add ("2", bossCount);
        // A BigNumber goes in as its head times 100, floored, plus its zero count, so only two
        // decimals of the head survive: 1.239 is stored as 123 and read back as 1.23.
        Serialize.setBigNumberToHashtable (ht, "3", getMonery);
        ht.Add ("4", guankaCount);
        ht.Add ("5", shengwuCount);
        ht.Add ("6", shenqiCount);
        Serialize.setBigNumberToHashtable (ht, "7", getAllHeroAttack);
        Serialize.setBigNumberToHashtable (ht, "8", getAllLevelAttack);
        ht.Add ("9", zhuanshenCount);
        ht.Add ("10", levelCount);
        ht.Add ("11", useSkillcount);
        ht.Add ("12", openBaoxiangCount);
        ht.Add ("13", jinlingbaoxiangCount);
        ht.Add ("14", thumpCount);
        // Serialize.Instance is set in its Awake and must exist by now; the file name matches the
        // one Init checks and loads.
        Serialize.Instance.Save (ht, "AchievementData.data");
    }


    //得到成就数据
    public object getData(int id) {
        // Ids follow the numbering on the fields; int counters come back boxed and the BigNumber
        // ones as BigNumber, so callers must cast according to the id.
        switch (id) {
        case 1 :
            return monsterCount;
        case 2 :
            return bossCount;
        case 3 :
            return getMonery;
        case 4 :
            return guankaCount;
        case 5 :
            return shengwuCount;
        case 6 :
            return shenqiCount;
        case 7 :
            return getAllHeroAttack;
        case 8 :
            return getAllLevelAttack;
        case 9 :
            return zhuanshenCount;
        case 10 :
            return levelCount;
        case 11 :
            return useSkillcount;
        case 12 :
            return openBaoxiangCount;
        case 13 :
            return jinlingbaoxiangCount;
        case 14 :
            return thumpCount;
        }
        // Any id outside 1 to 14 yields null.
        return null;
    }

    public void Init () {
        //1
        monsterCount = 0;
        //2
        bossCount = 0;
        //3
        getMonery = new BigNumber (0f,0);
        //4
        guankaCount = 0;
        //5
        shengwuCount = 0;
        //6
        shenqiCount = 0;
        //7
        getAllHeroAttack = new BigNumber (0f,0);
        //8
        getAllLevelAttack = new BigNumber (0f,0);
        //9
        zhuanshenCount = 0;
        //10
        levelCount = 0;
        //11
        useSkillcount = 0;
        //12
        openBaoxiangCount = 0;
        //13
        jinlingbaoxiangCount = 0;
        //14
        thumpCount = 0;

        // The counters are reset first, so a missing file, or a load that hands null to ReadData,
        // leaves them at zero. GetData returns at once and ReadData runs later from a coroutine; a
        // Save made before that callback writes the zeros to the file.
        if (Serialize.Instance.haveData ("AchievementData.data")) {
            Serialize.Instance.GetData ("AchievementData.data", new CallBack0_Arg1<object> (ReadData));
        }
    }

    private void ReadData(object data) {
        // Serialize passes null when the stored hash does not match, so a null or non-Hashtable
        // payload leaves the zeroed counters as they are.
        Hashtable ht = data as Hashtable;
		if (ht == null) {
			return;
		}
		// Absent keys read as 0 or BigNumber(0, 0) through Serialize's helpers, so a file missing
		// some counters still loads.
		monsterCount = Serialize.getIntFromHashtable (ht, "1");
		bossCount = Serialize.getIntFromHashtable (ht, "2");
		getMonery = Serialize.getBigNumberFromHashtable (ht, "3");
		guankaCount = Serialize.getIntFromHashtable (ht, "4");
		shengwuCount = Serialize.getIntFromHashtable (ht, "5");
		shenqiCount = Serialize.getIntFromHashtable (ht, "6");
		getAllHeroAttack = Serialize.getBigNumberFromHashtable (ht, "7");
		getAllLevelAttack = Serialize.getBigNumberFromHashtable (ht, "8");
		zhuanshenCount = Serialize.getIntFromHashtable (ht, "9");
		levelCount = Serialize.getIntFromHashtable (ht, "10");
		useSkillcount = Serialize.getIntFromHashtable (ht, "11");
		openBaoxiangCount = Serialize.getIntFromHashtable (ht, "12");
		jinlingbaoxiangCount = Serialize.getIntFromHashtable (ht, "13");
		thumpCount = Serialize.getIntFromHashtable (ht, "14");
		// The value just read for key 7 is replaced by the total Role computes now.
		getAllHeroAttack = Role.Instance.getAllHeroAttack();
    }
}
