/*
 * Holds one set of effect values: a 40-slot integer list indexed by effect type, plus a nested map
 * for the MyCool and OtherCool types, which can carry several entries each. Parse fills an
 * instance from a comma-separated string, and the getters flatten it for callers. The + and *
 * operators build new instances, so bonuses from several sources can be summed and scaled without
 * changing the inputs.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectProperty
{

    /// <summary>
    /// One slot per effect type id, with 0 meaning no effect. The constructor fills all 40 slots,
    /// so indexes 0 to 39 are valid.
    /// </summary>
    public List<int> mPro = new List<int>();
    /// <summary>
    /// Holds only the MyCool and OtherCool types, keyed first by type and then by a sub-key read
    /// from the input.
    /// </summary>
    public Dictionary<int, Dictionary<int,int>> mCDPro = new Dictionary<int, Dictionary<int,int>>();

    static int max = 40;
    public EffectProperty()
    {
        for (int i = 0; i < max; i++) {
            mPro.Add (0);	
        }
    }
    /// <summary>
    /// Expects entries like "3=150" for ordinary types, and three '='-separated fields for the cool
    /// types. A repeated ordinary key overwrites its slot, so the last value wins, but a repeated
    /// sub-key under a cool type makes Dictionary.Add throw. A key of 40 or more makes the list
    /// index throw. An empty string splits to one empty entry, which makes int.Parse throw.
    /// </summary>
    public void Parse(string str){
        string[] strs = str.Split(',');
        foreach(string s in strs){
            string[] parts = s.Split('=');
            int key = int.Parse(parts[0]);
            if(key == (int)EffectDataType.MyCool || key == (int)EffectDataType.OtherCool){
                if(!mCDPro.ContainsKey(key)){
                    mCDPro.Add(key, new Dictionary<int, int>());
                }
                mCDPro[key].Add(int.Parse(parts[1]), int.Parse(parts[2]));
            }
            else{
                mPro[int.Parse (parts [0])] = int.Parse (parts [1]);
            }
        }
        
	}

    /// <summary>
    /// Returns values without their keys: first every cool entry in dictionary order, then the
    /// nonzero slots in index order.
    /// </summary>
    public List<int> getPro()
    {
        List<int> pros = new List<int>();
        foreach (KeyValuePair<int, Dictionary<int, int>> pair in mCDPro)
        {
            foreach (KeyValuePair<int, int> entry in pair.Value)
            {
                pros.Add(entry.Value);
            }
        }

        for (int i = 0; i < max; i++)
        {
            if (mPro[i] != 0)
            {
                pros.Add(mPro[i]);
            }
        }
        return pros;
    }

    public int getProFromID(int id)
    {
        if (id != (int)EffectDataType.MyCool && id != (int)EffectDataType.OtherCool)
        {
            return mPro[id];
        }
        // For either cool id, this returns the value of the first entry in the first non-empty
        // cool map, whichever type or sub-key that is. It returns 0 when no cool entry exists.
        foreach (KeyValuePair<int, Dictionary<int, int>> pair in mCDPro)
        {
            foreach (KeyValuePair<int, int> entry in pair.Value)
            {
                return entry.Value;
            }
        }
        return 0;
    }

    /// <summary>
    /// Keys are slot indexes; zero slots and all cool entries are left out.
    /// </summary>
    public Dictionary<int, int> getProDict()
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();
        for (int i = 0; i < max; i++)
        {
            if (mPro[i] != 0)
            {
                dict.Add(i, mPro[i]);
            }
        }
        return dict;
    }

	/// <summary>
	/// Adds slot by slot, so slot 3 at 100 in lhs and 50 in rhs gives 150. It then merges both cool
	/// maps, adding values whose type and sub-key match and copying the rest.
	/// </summary>
	public static EffectProperty operator + (EffectProperty lhs,EffectProperty rhs){
		EffectProperty newp = new EffectProperty ();
		for (int i = 0; i < max; i++) {
			newp.mPro [i] = lhs.mPro [i] + rhs.mPro [i];
		}
        foreach (KeyValuePair<int, Dictionary<int, int>> pair in lhs.mCDPro)
        {
            if (!newp.mCDPro.ContainsKey(pair.Key))
            {
                newp.mCDPro.Add(pair.Key, new Dictionary<int,int>());
            }
            foreach (KeyValuePair<int,int> entry in pair.Value)
            {
                if (newp.mCDPro[pair.Key].ContainsKey(entry.Key))
                {
                    newp.mCDPro[pair.Key][entry.Key] += entry.Value;
                }
                else
                {
                    newp.mCDPro[pair.Key].Add(entry.Key, entry.Value);
                }
            }
        }
        foreach (KeyValuePair<int, Dictionary<int, int>> pair in rhs.mCDPro)
        {
            if (!newp.mCDPro.ContainsKey(pair.Key))
            {
                newp.mCDPro.Add(pair.Key, new Dictionary<int, int>());
            }
            foreach (KeyValuePair<int, int> entry in pair.Value)
            {
                if (newp.mCDPro[pair.Key].ContainsKey(entry.Key))
                {
                    newp.mCDPro[pair.Key][entry.Key] += entry.Value;
                }
                else
                {
                    newp.mCDPro[pair.Key].Add(entry.Key, entry.Value);
                }
            }
        }
		return newp;
		
	}
	
	/// <summary>
	/// Scales every slot and every cool value, so 2 turns a slot of 150 into 300. With 0, the cool
	/// keys remain but hold 0.
	/// </summary>
	public static EffectProperty operator * (EffectProperty lhs, int rhs){
		EffectProperty newp = new EffectProperty ();
		for (int i = 0; i < max; i++) {
			newp.mPro [i] = lhs.mPro [i] * rhs;
		}

        foreach (KeyValuePair<int, Dictionary<int, int>> pair in lhs.mCDPro)
        {
            foreach (KeyValuePair<int, int> entry in pair.Value)
            {
                Dictionary<int, int> d = null;
                if (newp.mCDPro.ContainsKey(pair.Key))
                {
                    d = newp.mCDPro[pair.Key];
                }
                else
                {
                    d = new Dictionary<int, int>();
                    newp.mCDPro.Add(pair.Key, d);
                }
                d.Add(entry.Key, entry.Value * rhs);
            }
        }

		return newp;
	}
}
