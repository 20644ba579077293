using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ReuseScroller
{
    /// <summary>
    /// A scroll list that shows a data list as rows made from one cell prefab under the
    /// ScrollRect's content. Rows are kept and reused when the list is set again; extra rows are
    /// hidden.
    /// </summary>
    public abstract class BaseController<T> : MonoBehaviour
    {
        public BaseCell<T> cellPrefab;

        public ScrollRect scrollerObj;

        private List<T> dataList = new List<T>();

        private readonly List<BaseCell<T>> cells = new List<BaseCell<T>>();

        /// <summary>The list shown; setting it rebinds every row.</summary>
        public List<T> android_dataList
        {
            get { return dataList; }
            set
            {
                dataList = value ?? new List<T>();
                ReloadData();
            }
        }

        public List<T> data
        {
            set { android_dataList = value; }
        }

        protected virtual void Start()
        {
            if (scrollerObj == null)
                scrollerObj = GetComponent<ScrollRect>();
            ReloadData();
        }

        /// <summary>Called once for each new row so the list can listen to it.</summary>
        public virtual void SetListener(BaseCell<T> cell)
        {
        }

        /// <summary>
        /// Stores the item at index and shows it in its row; with reload every row is bound again.
        /// </summary>
        public void UpdateCell(int index, T item, bool reload)
        {
            dataList[index] = item;
            if (reload)
                ReloadData();
            else if (index < cells.Count)
                cells[index].UpdateContent(item);
        }

        private void ReloadData()
        {
            if (cellPrefab == null || scrollerObj == null || scrollerObj.content == null)
                return;
            while (cells.Count < dataList.Count)
            {
                BaseCell<T> cell = Instantiate(cellPrefab, scrollerObj.content);
                cells.Add(cell);
                SetListener(cell);
            }
            for (int i = 0; i < cells.Count; i++)
            {
                cells[i].gameObject.SetActive(i < dataList.Count);
                if (i < dataList.Count)
                {
                    cells[i].dataIndex = i;
                    cells[i].UpdateContent(dataList[i]);
                }
            }
        }
    }
}
