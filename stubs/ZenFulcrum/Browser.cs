// Stand-in for the ZenFulcrum Embedded Browser (a Chromium renderer in a Unity component). There is
// no renderer here: the component keeps the last page it was given and the scripts it was asked to
// run, in order, and runs none of them.
using System.Collections.Generic;
using UnityEngine;

namespace ZenFulcrum.EmbeddedBrowser
{
    public class Browser : MonoBehaviour
    {
        /// <summary>The HTML of the last LoadHTML call.</summary>
        public string Html { get; private set; }

        /// <summary>The URL the last page was loaded as.</summary>
        public string Url { get; private set; }

        /// <summary>Every script passed to EvalJS since the last page load.</summary>
        public readonly List<string> Scripts = new List<string>();

        public void LoadHTML(string html, string url = null)
        {
            Html = html;
            Url = url;
            Scripts.Clear();
        }

        public void EvalJS(string script, string scriptURL = "scripted command")
        {
            Scripts.Add(script);
        }
    }
}
