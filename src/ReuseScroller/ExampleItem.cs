namespace ReuseScroller
{
    /// <summary>
    /// One entry of an ExampleTable.
    /// </summary>
    [System.Serializable]
    public class ExampleItem
    {
    }
}
