using UnityEngine.EventSystems;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
	/// <summary>
	/// The viewer's side panel holding the thumbnails strip and the bookmarks list; it hands them
	/// the document and drives their per-frame update.
	/// </summary>
	public class PDFViewerLeftPanel : UIBehaviour
	{
		public PDFThumbnailsViewer m_Thumbnails;
		public PDFBookmarksViewer m_Bookmarks;
		public bool m_IsOpened = true;

		public bool IsOpened { get { return m_IsOpened; } }

		public void OnOpenButton()
		{
			m_IsOpened = !m_IsOpened;
		}

		public void OnDocumentLoaded(PdfDocument document)
		{
			if (m_Thumbnails != null)
				m_Thumbnails.OnDocumentLoaded(document);
			if (m_Bookmarks != null)
				m_Bookmarks.OnDocumentLoaded(document);
		}

		public void OnDocumentUnloaded()
		{
			if (m_Thumbnails != null)
				m_Thumbnails.OnDocumentUnloaded();
			if (m_Bookmarks != null)
				m_Bookmarks.OnDocumentUnloaded();
		}

		public void OnCurrentPageChanged(int pageIndex)
		{
			if (m_Thumbnails != null)
				m_Thumbnails.OnCurrentPageChanged(pageIndex);
		}

		private void Update()
		{
			if (m_Thumbnails != null && m_Thumbnails.isActiveAndEnabled)
				m_Thumbnails.DoUpdate();
			if (m_Bookmarks != null && m_Bookmarks.isActiveAndEnabled)
				m_Bookmarks.DoUpdate();
		}
	}
}
