/*
 * Wraps one achievement row held in a string dictionary and builds its reward list. The
 * constructor splits the award field on ':' and creates one nested Jiangli per ID; each Jiangli
 * loads its own reward row through GameConfig and splits that row's award into a type and an
 * amount. Setting State raises adEvent for any listener.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 成就数据类
/// </summary>
public class Achievement1
{
    public delegate void CurentDelete();
    public event CurentDelete adEvent;
    private int state;	//1 显示  0 确定   -1 未达成 不显示

    private Dictionary<string, string> dic;

    public List<Jiangli> jianglilist;

    public Achievement1(Dictionary<string, string> dic)
    {
        this.dic = dic;
        this.jianglilist = new List<Jiangli>();

        string award = this.getAward();
        // Award IDs are separated by ':', so "3:7" gives two rewards; any non-numeric entry makes
        // int.Parse throw inside the constructor.
        string[] awardIds = award.Split(new char[]{':'});
        for (int i = 0; i < awardIds.Length; i++)
        {
            Jiangli jiangli = new Jiangli(int.Parse(awardIds[i]), this);
            jianglilist.Add(jiangli);
        }
    }

    public int State
    {
        get { return this.state; }
        // Raises adEvent on every assignment, even when the value does not change.
        set 
        { 
            this.state = value;
            if (this.adEvent != null)
            {
                this.adEvent();
            }
        }
    }

    public int getID()
    {
        return int.Parse(dic["ID"]);
    }

    public string getDec()
    {
        return dic["dec"];
    }

    public BigNumber getTiaojian(int n)
    {
        // Indexes above 4 are clamped to 4, so the stage field needs at least five ':' entries.
        // Each entry must be in the "head,zeros" form that the BigNumber string constructor reads.
        if (n > 4)
        {
            n = 4;
        }
        string stage = dic["stage"];
        string[] stages = stage.Split(new char[] { ':' });
        return new BigNumber(stages[n]);
    }

    private string getAward()
    {
        return dic["award"];
    }

    public bool IsShenqi()
    {
        foreach (Jiangli jiangli in this.jianglilist)
        {
            // Returns true as soon as any reward has type 1; an empty reward list gives false.
            if (jiangli.type == 1)
            {
                return true;
            }
        }
        return false;
    }

    public string getIcon()
    {
        return dic["icon"];
    }

    /// <summary>
    /// 奖励数据
    /// </summary>
    public class Jiangli
    {
        private Dictionary<string, string> dic;
        public Achievement1 ac1;
        public int type;
        public int award;

        public JiangliItem jiangliitem;

        public Jiangli(int id, Achievement1 ac1)
        {
            this.dic = GameConfig.Instance.getJianglibyId(id);

            this.ac1 = ac1;
            string typeAmount = this.dic["award"];
            // The reward's award field is "type-amount", so "1-50" gives type 1 and award 50.
            string[] parts = typeAmount.Split(new char[] { '-' });
            this.type = int.Parse(parts[0]);
            this.award = int.Parse(parts[1]);
        }

        public void Setjiangliitem(JiangliItem jiangliitem)
        {
            this.jiangliitem = jiangliitem;
        }

        public string getIcon()
        {
            return this.dic["icon"];
        }
    }
}
