/// <summary>
/// Quantity one history chart shows. The value indexes the legend panels and metric tabs of
/// SceneHistory in the order Start caches them.
/// </summary>
public enum ChartMetric
{
    TripTime,
    Mileage,
    Speed,
    Event,
    Battery,
    OhmRDX
}
