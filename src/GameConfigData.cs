using System;
using System.Collections.Generic;
using UnityEngine;


public class  GameConfigData
{
	private List<Dictionary<string, string>> m_data = new List<Dictionary<string, string>>();
	public GameConfigData(string text, string fileName)
	{

        char[] splitChar = {'\t'};
        char[] crChar = { '\r' };

        string[] lines = text.Split('\n');
        int lineCount = lines.Length;
        string headLine = lines[0];
		headLine = headLine.TrimEnd(crChar);
		string[] keys = headLine.Split (splitChar);
        // Starting at index 2 means the file's second line never becomes a row. For example,
        // "ID\tname", any second line, then "1\tA" yields the one row {ID: "1", name: "A"}.
        for (int i = 2; i < lineCount; i++)
		{
			string line = lines [i].TrimEnd(crChar);
            if (line.Length == 0)
			{
				// A blank last line, left by a trailing newline, is skipped silently; other blank
				// lines are logged with their zero-based index.
				if(i != lineCount-1)
					Debug.LogError("txt File error:" + fileName + " line:" + i);
				continue;
			}

			string [] values = line.Split(splitChar);
			// A row whose cell count differs from the header stops parsing. Rows read so far are
			// kept and the rest of the file is dropped.
			if(keys.Length != values.Length)
			{
				Debug.LogError("txt File error:" + fileName + " line:" + i);
				return;
			}

			int v_count = values.Length;
			Dictionary<string, string> row = new Dictionary<string, string>();
			for(int j=0; j<v_count; j++)
			{
				// A header that repeats a column name makes Dictionary.Add throw here.
				row.Add(keys[j], values[j]);	
			}

			m_data.Add(row);	
				
		}		

	}

	/// <summary>
	/// Returns the list itself, so callers and Append share these row objects.
	/// </summary>
	public List<Dictionary<string, string>> getLines()
	{
		return m_data;
	}

    public void Append(GameConfigData cnf)
    {
        m_data.AddRange(cnf.getLines());
    }

	public Dictionary<string, string> getLine(int index)
	{
		if(m_data.Count <= index)
		{
			return null;
		}
		
		return m_data[index];
	}

	/// <summary>
	/// Filter keys that the row lacks are ignored rather than failing the match, so an empty filter
	/// matches the first row. Values are compared by exact string equality.
	/// </summary>
	public Dictionary<string, string> findOne(Dictionary<string, string> dict)
	{
		int l_count = m_data.Count; 
		Dictionary<string, string> line;
		for(int i=0; i<l_count; i++)
		{
			line = m_data[i];
			bool isMatch = true;
			foreach(KeyValuePair<string, string> p in dict)
			{
				if(!line.ContainsKey(p.Key)) continue;
				if(line[p.Key] != p.Value)
				{
					isMatch = false;
					break;
				}	
			}
			
			if(isMatch)
			{
				return line;
			}		
		}
			
		return null;	
	}

	/// <summary>
	/// Uses the same matching rule as findOne but collects every match in table order. It returns
	/// an empty list, not null, when nothing matches.
	/// </summary>
	public List<Dictionary<string, string>> findAll(Dictionary<string, string> dict)
	{	
		int l_count = m_data.Count; 
		List<Dictionary<string, string>> matches = new List<Dictionary<string, string>>();
		for(int i=0; i<l_count; i++)
		{
			Dictionary<string, string> line = m_data[i];
			bool isMatch = true;
			foreach(KeyValuePair<string, string> p in dict)
			{
				if(!line.ContainsKey(p.Key)) continue;
				if(line[p.Key] != p.Value)
				{
					isMatch = false;
					break;
				}
			}
			
			if(isMatch){
				matches.Add(line);
			}
		}
		
		return matches;
	}


    static public string[] Split(string str, char[] splitChar)
    {
        char[] crChar = { '\r' };
        str = str.TrimEnd(crChar);
        return str.Split(splitChar);
    }

}
