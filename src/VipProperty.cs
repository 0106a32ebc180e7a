/*
 * Holds eight integer slots, all zero until Parse fills them. getDaojuID maps 1, 2 and 3 to 4, 5
 * and 6, and anything else to 0.
 */
using System.Collections.Generic;

public class VipProperty {
	private List<int> mPro = new List<int>();
	private int max = 8;

	public VipProperty()
	{
		for(int i = 0; i < max; i++){
			mPro.Add(0);
		}
	}
	
	/// <summary>
	/// Input looks like "k=v:k=v". A key outside 0–7 throws ArgumentOutOfRangeException.
	/// </summary>
	public void Parse(string str){
		string [] strs = str.Split(':');
		
		foreach (string s in strs) {
			string [] list = s.Split('=');
			int key = int.Parse(list[0]);
			int value = int.Parse(list[1]);
			mPro[key] = value;
		}
	}
	
	public int getProFromID(int id){
		return mPro[id];
	}
	
	public int getDaojuID(int n){
			switch(n){
				case 1:
					return 4;
				case 2:
					return 5;
				case 3:
					return 6;
				default:
					return 0;
			}
	}
}
