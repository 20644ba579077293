/// <summary>
/// Span of one history chart. The value indexes the four period headers and tabs of SceneHistory.
/// </summary>
public enum ChartPeriod
{
    Day,
    Week,
    Month,
    Year
}
