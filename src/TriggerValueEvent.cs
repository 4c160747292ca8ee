/// <summary>
/// A condition that compares a savefile integer with a fixed value, using one of the symbols =,
/// &gt;, &gt;=, &lt;, &lt;= and !=.
/// </summary>
public class TriggerValueEvent : TriggerEvent
{
    private string key;
    private string symbol;
    private int value;

    public TriggerValueEvent(string key, string symbol, int value)
    {
        this.key = key;
        this.symbol = symbol;
        this.value =value;
    }

    public override bool Check()
    {
        // Unset keys read as 0, so (k, "<", 1) holds before anything has been stored.
        int realValue = SavefileManager.GetValue(key);
        switch(symbol) 
        {
            case "=": 
            {
                return realValue == value;
            }
            case ">": 
            {
                return realValue > value;
            }
            case ">=": 
            {
                return realValue >= value;
            }
            case "<": 
            {
                return realValue < value;
            }
            case "<=": 
            {
                return realValue <= value;
            }
            case "!=": 
            {
                return realValue !=value;
            }
        }
        // Any other symbol, including null, makes the condition false.
        return false;
    }
}
