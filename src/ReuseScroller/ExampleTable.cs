/*
 * Asset holding a list of ExampleItem entries for a scroller controller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ReuseScroller
{
    public class ExampleTable : ScriptableObject
    {
        public List<ExampleItem> items;
    }
}
