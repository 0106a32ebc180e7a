/*
 * Wraps one configuration row and reads its columns by name. getID parses the ID text, and any
 * absent column throws KeyNotFoundException.
 */
using System.Collections.Generic;
public class Gift
{
    private Dictionary<string, string> dic;
    public Gift(Dictionary<string,string> dic)
    {
        this.dic = dic;
    }
    public int getID()
    {
        return int.Parse(dic["ID"]);
    }

    public string getName()
    {
        return dic["name"];
    }

    public string getDec()
    {
        return dic["dec"];
    }

    public string getNeed()
    {
        return dic["need"];
    }

    public string getGet()
    {
        return dic["get"];
    }

    public string getIcon()
    {
        return dic["icon"];
    }
}
