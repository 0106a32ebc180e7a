/*
 * Writes any serializable object to a file under Serialize.LOCAL_RES_PATH with BinaryFormatter,
 * and turns such bytes back into an object.
 */
using System;

public class LocalityData {

    public static readonly String acdata = "AchievementData.data";

	//保存到本地-用完必须再关掉流
	public static void Save(string filename , object data) { 
		// FileMode.Create overwrites any earlier file; the output is plain BinaryFormatter bytes,
		// without the byte offsets and hash that Serialize.Save adds.
		using (System.IO.FileStream fs = new System.IO.FileStream(Serialize.LOCAL_RES_PATH + filename, System.IO.FileMode.Create))
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			bin.Serialize(fs, data);
		} 
	}

	//读入-用完必须再关掉流
	public static object GetData(byte[] data) {	
		using  (System.IO.MemoryStream memStream = new System.IO.MemoryStream(data)) { 
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			return bin.Deserialize(memStream); 
		}
	}
}
