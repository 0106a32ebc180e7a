/*
 * An abstract base for config items that reads the ID, name and icon from a dictionary, which must
 * be set before use.
 */
using System.Collections.Generic;

public abstract class BaseProp
{
    public Dictionary<string, string> dic;

    protected BaseProp()
    {
    }

    public virtual int getId()
    {
        return int.Parse(this.dic["ID"]);
    }

    public virtual string getName()
    {
        return this.dic["name"];
    }

    public virtual string getIcon()
    {
        return this.dic["icon"];
    }
}
