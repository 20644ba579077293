/*
 * Defines an event whose listeners receive an int and a bool.
 */
using UnityEngine.UI;

namespace ReuseScroller
{
    /// <summary>
    /// Serializable lets Unity store and edit this event's listeners in the Inspector.
    /// </summary>
    [System.Serializable]
    public class VideoToggleEvent : UnityEngine.Events.UnityEvent<int,bool>
    {
    }
}
