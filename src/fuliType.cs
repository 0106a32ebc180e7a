/// <summary>
/// Four values, numbered 0 to 3 in declaration order.
/// </summary>
public enum fuliType {
	 Zhouka,
	 Vip,  
	 onyuan,
	 shouchong
}
