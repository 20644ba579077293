/// <summary>
/// Concrete UnityEvent whose listeners receive a single int argument when invoked.
/// </summary>
public class IndexChangedEvent : UnityEngine.Events.UnityEvent<int>
{
    
}
