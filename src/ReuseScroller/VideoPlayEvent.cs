namespace ReuseScroller
{
    /// <summary>
    /// Raised by a list row with its data index when it is double-clicked.
    /// </summary>
    [System.Serializable]
    public class VideoPlayEvent : UnityEngine.Events.UnityEvent<int>
    {
    }
}
