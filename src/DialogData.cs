/*
 * Holds one dialog entry: a comma-separated command, the display text and a speaker name that is
 * set separately.
 */
using UnityEngine;

public class DialogData
{
    public string command;
    public string text;

    private string name;

    public void SetName(string name)
    {
        this.name = name;
    }
    
    public string GetName() 
    {
        return this.name;
    }

    public string[] GetCommand()
    {
        // "a,b" yields two parts; a null command throws here.
        return command.Split(',');
    }

    public string GetText()
    {
        return this.text;
    }
}
