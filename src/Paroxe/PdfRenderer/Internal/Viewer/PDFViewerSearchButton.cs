/*
 * Toggles the viewer's search panel when clicked, through the nearest parent PDFViewer's internal
 * references.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
    public class PDFViewerSearchButton : UIBehaviour
    {
        public void OnClick()
        {
            GetComponentInParent<PDFViewer>().m_Internal.m_SearchPanel.GetComponent<PDFSearchPanel>().Toggle();
        }
    }
}
