/*
 * Wraps a VIP privilege config row. The constructor parses its mProStr field into vipProp, so that
 * field must follow VipProperty's key=value format.
 */
using System.Collections.Generic;

public class VipTequanProp{
	private Dictionary<string,string> dic;
	public VipProperty vipProp = new VipProperty();
		
	public VipTequanProp(Dictionary<string,string> dic)
	{
		this.dic = dic;
		vipProp.Parse(getmProStr());
	}
	
	public int getID(){
		return int.Parse(dic["ID"]);
	}
	
	public int getLevel(){
		return int.Parse(dic["Level"]);
	}
	
	public int getMonery(){
		return int.Parse(dic["monery"]);
	}
	
	public string getDec(){
		return dic["Dec"];
	}
	
	public string getmProStr(){
		return dic["mProStr"];
	}
	
}
