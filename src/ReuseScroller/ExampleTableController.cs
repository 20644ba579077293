/*
 * Feeds an ExampleTable asset's items to the base controller as its data.
 */
using UnityEngine;

namespace ReuseScroller
{
    public class ExampleTableController : BaseController<ExampleItem>
    {
        public ExampleTable table;

        protected override void Start()
        {
            base.Start();
            // Runs after base.Start returns; an unassigned table throws here.
            data = table.items;
        }
    }
}
