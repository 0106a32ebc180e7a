// Stand-in for the HUD Text add-on of NGUI: keeps each added text for its stay time.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public int fontSize = 20;
    readonly List<KeyValuePair<string, float>> entries = new List<KeyValuePair<string, float>>();

    /// <summary>The texts shown now.</summary>
    public List<string> texts { get { return entries.ConvertAll(e => e.Key); } }

    public void Add(object obj, Color c, float stayDuration)
    {
        entries.Add(new KeyValuePair<string, float>(obj.ToString(), Time.time + stayDuration + 1f));
    }

    void Update() { entries.RemoveAll(e => e.Value < Time.time); }
}
