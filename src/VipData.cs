/*
 * Wraps the VIP config row fetched by id from GameConfig. It returns each field as a string,
 * except the ID, which it parses to an int.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipData {
	private Dictionary<string,string> dict;
	
	public VipData (int id)
	{
		dict = GameConfig.Instance.getVip(id); 
	}
	
	public int getId(){
		return int.Parse(dict["ID"]);
	}
	
	
	public string getType(){
		return dict["type"];
	}
	
	
	public string getMonery(){
		return dict["monery"];
	}
	
	
	public string getDec(){
		return dict["dec"];
	}
	
	public string getIcon(){
		return dict["icon"];
	}
	
	public string getbillingId(){
		return dict["billingId"];
	}
	
}
