/*
 * Wraps one achievement's config row together with its current stage, which runs from 0 up to a
 * cap of 5. The row's "stage" entry lists one "target:value" pair per stage. Setting Stage
 * re-reads the pair for the new stage, so Zhuanshi always holds that pair's second value. getShuzi
 * and getLabeltext give the first value as a number whose type depends on the achievement ID. At
 * stage 5 they give the text "max" instead.
 */
using System;
using System.Collections.Generic;

public class Achievement
{
    /// <summary>
    /// 转盘数
    /// </summary>
    string zhuanshi;
    /// <summary>
    /// 这是第几个阶段
    /// </summary>
    int stage;
    /// <summary>
    /// 总的配置
    /// </summary>
    Dictionary<string, string> dic;

    public Achievement(Dictionary<string, string> dic, int stage)
    {
        this.dic = dic;
        this.stage = stage;
    }

    public string Zhuanshi
    {
        get
        {
            return zhuanshi;
        }
        set
        {
            zhuanshi = value;
        }
    }

    public int Stage
    {
        get
        {
            return stage;
        }
        set
        {
            stage = value;
            // Any value of 5 or more is clamped to 5. Below 5 the config is reparsed so that
            // zhuanshi matches the new stage. At 5 zhuanshi keeps its last value.
            if (stage >= 5)
            {
                stage = 5;
            }
            if (stage != 5)
            {
                GetStatecondition();
            }
        }
    }

    /// <summary>
    /// 获取id
    /// </summary>
    /// <returns></returns>
    public int getID()
    {
        return int.Parse(dic["ID"]);
    }

    /// <summary>
    /// 获取描述
    /// </summary>
    /// <returns></returns>
    public string GetDce()
    {
        return dic["dec"];
    }

    /// <summary>
    /// 处理stage
    /// </summary>
    /// <returns></returns>
    string GetStatecondition()
    {
        if (stage == 5)
        {
            return "max";
        }
        // With "10:5-20:8" and stage 1, the pair "20:8" is chosen: zhuanshi becomes "8" and "20"
        // is returned.
        string stated = dic["stage"];
        string[] stages = stated.Split('-');
        string[] parts = stages[stage].Split(':');
        zhuanshi = parts[1];
        return parts[0];
    }

    /// <summary>
    /// 获取成就编号
    /// </summary>
    /// <returns></returns>
    public int GetId()
    {
        return int.Parse(dic["ID"]);
    }

    /// <summary>
    /// 获取条件
    /// </summary>
    /// <returns></returns>
    public object getShuzi()
    {
        // This call re-parses the row and rewrites zhuanshi as a side effect.
        string state = GetStatecondition();
        if (stage == 5)
        {
            return state;
        }
        switch (GetId())
        {
            case 1:
            case 2:
            case 4:
            case 5:
            case 6:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
              return int.Parse(state);
            case 3:
            case 7:
            case 8:
              // These IDs get a BigNumber rather than an int, and unlisted IDs get null.
              return new BigNumber(state);
            default:
              return null;
        }
    }

    public string getLabeltext(string str)
    {
        // With str "3" and target 10 this gives "3/10"; at stage 5 it gives "3/max".
        return string.Format("{0}/{1}", str, getShuzi());
    }
}
