/*
 * Config row carrying effect properties and exactly two hero ids, and hasYuanhun checks a hero id
 * against them. Setting Yuanhun_num calls BaseProperty.changeGlobalfPro before raising
 * YuanhunEvent.
 */
using System.Collections.Generic;

public class Yuanhun {
	public List<int> heroIdlist;
	private int yuanhun_num;
	public EffectProperty pro;
	private Dictionary<string,string> dic;
	
	public delegate void YuanhunDelegate();
	public event YuanhunDelegate YuanhunEvent;
	
	public void ChangeYuanhunNum()
	{
		// The event is null when nothing has subscribed.
		if(YuanhunEvent != null){
			YuanhunEvent();
		}
	}
	
	public int Yuanhun_num
	{
		get{ return yuanhun_num;}
		set{
			yuanhun_num = value;
			BaseProperty.changeGlobalfPro();
			ChangeYuanhunNum();
		}
	}
	
	public Yuanhun(Dictionary<string,string> dic) 
	{
		this.dic = dic;
		pro = new EffectProperty();
		pro.Parse(dic["pro"]);
		
		string heroids = dic["heroid"];
		// Only the first two parts are kept, and fewer than two throws IndexOutOfRangeException.
		string[] heroidstr = heroids.Split('-');
		heroIdlist = new List<int>();
		heroIdlist.Add(int.Parse(heroidstr[0]));
		heroIdlist.Add(int.Parse(heroidstr[1]));
	}

	public int getId(){
		return int.Parse(dic["ID"]);
	}
	
	
	public string getIcon(){
		return dic["icon"];
	}
	
	public string getName(){
		return dic["name"];
	}
	
	public bool hasYuanhun(int heroid){
		foreach(int i in heroIdlist){
			if(i == heroid){
				return true;
			}
		}
		
		return false;
	}
}
