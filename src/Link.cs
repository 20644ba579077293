/// <summary>
/// Immutable value holding a source id, target id and weight, all set only by the constructor.
/// </summary>
public struct Link
{
    private readonly int sourceId;
    private readonly int targetId;
    private readonly int weight;

    /// <summary>
    /// A source id of -1 means no source; default(Link) has 0, so it reports one.
    /// </summary>
    public bool HasSource => sourceId != -1;
    public int SourceId => sourceId;
    public int Weight => weight;

    public Link(int sourceId, int targetId, int weight)
    {
        this.sourceId = sourceId;
        this.targetId = targetId;
        this.weight = weight;
    }
    public int TargetId => targetId;
}
