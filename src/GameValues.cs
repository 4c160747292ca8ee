/// <summary>
/// A class with no members; integer savefile values are kept by key in SavefileData.values.
/// </summary>
public class GameValues
{
}
