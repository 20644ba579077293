using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
	/// <summary>
	/// One row of the thumbnails strip: the page image, its number and the current-page highlight.
	/// </summary>
	public class PDFThumbnailItem : UIBehaviour
	{
		public Image m_Highlighted;
		public Text m_PageIndexLabel;
		public RawImage m_PageThumbnailRawImage;

		/// <summary>
		/// Child 0 of the strip is the template, so item i + 1 shows page i.
		/// </summary>
		public void OnThumbnailClicked()
		{
			GetComponentInParent<PDFViewer>().GoToPage(transform.GetSiblingIndex() - 1);
		}
	}
}
