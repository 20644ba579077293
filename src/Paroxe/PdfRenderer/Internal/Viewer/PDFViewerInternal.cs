using UnityEngine;
using UnityEngine.EventSystems;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
	/// <summary>
	/// The parts of the viewer's own hierarchy: the scrolled area, the page list inside it, the
	/// template a page is cloned from, the side panel and the search panel.
	/// </summary>
	public class PDFViewerInternal : UIBehaviour
	{
		public RectTransform m_Viewport;
		public RectTransform m_PageContainer;
		public PDFViewerPage m_PageSample;
		public PDFViewerLeftPanel m_LeftPanel;
		public RectTransform m_SearchPanel;
	}
}
