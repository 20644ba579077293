using UnityEngine;

namespace ReuseScroller
{
    /// <summary>
    /// One row of a BaseController list. The controller sets dataIndex, the row's position in the
    /// data list, and hands the row its item through UpdateContent.
    /// </summary>
    public abstract class BaseCell<T> : MonoBehaviour
    {
        public int dataIndex;

        public abstract void UpdateContent(T itemData);
    }
}
