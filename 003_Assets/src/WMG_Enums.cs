/// <summary>
/// labelTypes sits inside a static class, so code names it WMG_Enums.labelTypes.
/// </summary>
public static class WMG_Enums
{
    public enum labelTypes
    {
        None,
        Labels_Only,
        Labels_Percents,
        Labels_Values,
        Labels_Values_Percents,
        Values_Only,
        Percents_Only,
        Values_Percents,
    }
}
