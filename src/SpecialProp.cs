/*
 * BaseProp subclass that only stores the given config dictionary.
 */
using System.Collections.Generic;

public class SpecialProp : BaseProp {
	
	public SpecialProp(Dictionary<string,string> dic){
		this.dic = dic;
	}
}
