/// <summary>
/// The condition is met when the named savefile switch equals the expected value. An unset switch
/// reads as false, so (key, false) holds until the switch is set.
/// </summary>
public class TriggerSwitchEvent : TriggerEvent
{
    private string key;
    private bool value;

    public TriggerSwitchEvent(string key, bool value)
    {
        this.key = key;
        this.value = value;
    }

    public override bool Check()
    {
        return SavefileManager.GetSwitch(key) == value;
    }
}
