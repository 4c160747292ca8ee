/// <summary>
/// One condition on savefile state. Triggers and NPC events combine these with AND through Check.
/// </summary>
public abstract class TriggerEvent 
{
    public abstract bool Check();
}
