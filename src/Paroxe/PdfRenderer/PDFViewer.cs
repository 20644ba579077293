using System.Collections;
using System.Collections.Generic;
using System.IO;
using Paroxe.PdfRenderer.Internal.Viewer;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Paroxe.PdfRenderer
{
	/// <summary>
	/// Shows a PDF document as a vertical list of pages inside m_Internal.m_PageContainer. Pages
	/// are rendered when they scroll into the viewport and released when they leave it; search hits
	/// are drawn over the rendered pages. Bookmark and link actions reach it as a BookmarkAnchor.
	/// </summary>
	public class PDFViewer : UIBehaviour, BookmarkAnchor, ColoredRectProvider
	{
		public enum FileSourceType { FilePath, PersistentData, Asset, Web }

		public delegate void ViewerEventHandler(PDFViewer sender, PdfDocument document);

		/// <summary>Raised once a document is loaded and its pages are laid out.</summary>
		public event ViewerEventHandler OnDocumentLoaded;

		/// <summary>Raised before the shown document is closed.</summary>
		public event ViewerEventHandler OnDocumentUnloaded;

		public PDFViewerInternal m_Internal;

		/// <summary>
		/// What LoadDocument(int) opens: m_FileName under Application.persistentDataPath (the
		/// report the app writes), a full path, m_PDFAsset, or the url in m_FileName.
		/// </summary>
		public FileSourceType m_FileSource = FileSourceType.PersistentData;
		public string m_FileName = "report.pdf";
		public string m_Password = string.Empty;
		public PDFAsset m_PDFAsset;

		public bool m_AllowOpenURL = true;
		public bool m_EnableHyperlinks = true;
		public float m_PagePaddingLeftRight = 20f;
		public float m_VerticalMarginBetweenPages = 20f;
		public float m_ZoomFactor = 1f;
		public Color m_SearchResultColor = new Color(1f, 0.8f, 0f, 0.5f);

		/// <summary>Share of a frame the progressive search may use.</summary>
		public float IAGFBFCMONC = 0.5f;

		/// <summary>Tile shown on a page that is not rendered yet; without it, FNABENCCIAE.</summary>
		public Texture CMDMKCFGJLG;
		public Color FNABENCCIAE = Color.white;

		/// <summary>Parent of the double-click paragraph highlight; page clicks need it set.</summary>
		public RectTransform m_DoubleClickTextHighlightTree;

		public PdfDocument m_Document;

		private DocumentHandlerBase m_ActionHandler = new DocumentRouter();
		private int m_CurrentPageIndex = -1;
		private Vector2[] m_PageSizes;
		private float[] m_PageOffsets;
		private TextureDisplay[] m_Pages;
		private IndexRange m_LastRange = new IndexRange();
		private IList<Link>[] m_SearchResults;
		private List<Link> m_SearchHits = new List<Link>();

		/// <summary>Index of the current search hit among all hits of the document.</summary>
		public int BMJEIDPOPLH;

		public PdfDocument Document { get { return m_Document; } }

		public PdfDocument CurrentDocument { get { return m_Document; } }

		public bool IsLoaded { get { return m_Document != null && m_Document.IsLoaded; } }

		public int CurrentPageIndex { get { return m_CurrentPageIndex; } }

		public bool AllowOpenUrl { get { return m_AllowOpenURL; } }

		public DocumentHandlerBase BookmarksActionHandler { get { return m_ActionHandler; } }

		public DocumentHandlerBase LinksActionHandler { get { return m_ActionHandler; } }

		private RectTransform Viewport { get { return m_Internal.m_Viewport != null ? m_Internal.m_Viewport : (RectTransform)transform; } }

		public Vector2[] GetCachedNormalPageSizes()
		{
			return m_PageSizes;
		}

		public void LoadDocument(int pageIndex = 0)
		{
			switch (m_FileSource)
			{
				case FileSourceType.PersistentData:
					LoadDocumentWithFile(Path.Combine(Application.persistentDataPath, m_FileName), m_Password, pageIndex);
					break;
				case FileSourceType.Asset:
					LoadDocumentFromAsset(m_PDFAsset, pageIndex);
					break;
				case FileSourceType.Web:
					LoadDocumentFromWeb(m_FileName, m_Password, pageIndex);
					break;
				default:
					LoadDocumentWithFile(m_FileName, m_Password, pageIndex);
					break;
			}
		}

		public void LoadDocumentWithFile(string filePath, string password, int pageIndex)
		{
			LoadDocument(new PdfDocument(filePath, password), password, pageIndex);
		}

		public void LoadDocumentFromAsset(PDFAsset asset, int pageIndex)
		{
			LoadDocument(new PdfDocument(asset.m_FileContent, asset.m_Password), asset.m_Password, pageIndex);
		}

		public void LoadDocumentFromWeb(string url, string password, int pageIndex)
		{
			StartCoroutine(LoadDocumentFromWebRoutine(url, password, pageIndex));
		}

		private IEnumerator LoadDocumentFromWebRoutine(string url, string password, int pageIndex)
		{
			PanelModel<PdfDocument> promise = PdfDocument.LoadFromUrlAsync(url);
			while (!promise.Active)
				yield return null;
			if (promise.Enabled)
				LoadDocument(promise.Value, password, pageIndex);
			else
				Debug.LogError("PDFViewer: could not download " + url);
		}

		/// <summary>
		/// Shows the document in place of the current one. A document that failed to open is
		/// disposed and the library's error is logged; nothing is shown then.
		/// </summary>
		public void LoadDocument(PdfDocument document, string password, int pageIndex)
		{
			UnloadDocument();
			if (!document.IsLoaded)
			{
				Debug.LogError("PDFViewer: " + PdfLibrary.GetStatusAfter1());
				document.Dispose();
				return;
			}
			m_Document = document;
			int pageCount = document.FetchPageCount();
			m_PageSizes = new Vector2[pageCount];
			m_Pages = new TextureDisplay[pageCount];
			for (int i = 0; i < pageCount; i++)
			{
				m_PageSizes[i] = document.PageSizeAt(i);
				PDFViewerPage page = m_Internal.m_PageSample != null
					? Instantiate(m_Internal.m_PageSample.gameObject).GetComponent<PDFViewerPage>()
					: new GameObject("Page").AddComponent<PDFViewerPage>();
				page.transform.SetParent(m_Internal.m_PageContainer, false);
				page.gameObject.SetActive(true);
				m_Pages[i] = new TextureDisplay { spareIndex = i, targetObject = page.gameObject, pdfViewer = this };
				m_Pages[i].Texture = null;
			}
			LayoutPages();
			m_CurrentPageIndex = Mathf.Clamp(pageIndex, 0, pageCount - 1);
			if (m_Internal.m_LeftPanel != null)
				m_Internal.m_LeftPanel.OnDocumentLoaded(document);
			GoToPage(pageIndex);
			if (OnDocumentLoaded != null)
				OnDocumentLoaded(this, document);
		}

		public void UnloadDocument()
		{
			if (m_Document == null)
				return;
			if (OnDocumentUnloaded != null)
				OnDocumentUnloaded(this, m_Document);
			if (m_Internal.m_LeftPanel != null)
				m_Internal.m_LeftPanel.OnDocumentUnloaded();
			IndexRange.RefreshTexturesDirectWrite(m_LastRange, new IndexRange(), m_Document, m_Pages, null, m_ZoomFactor, null, m_PageSizes);
			m_LastRange = new IndexRange();
			for (int i = m_Internal.m_PageContainer.childCount - 1; i >= 0; i--)
				Destroy(m_Internal.m_PageContainer.GetChild(i).gameObject);
			m_Pages = null;
			m_SearchResults = null;
			m_SearchHits.Clear();
			BMJEIDPOPLH = 0;
			m_CurrentPageIndex = -1;
			m_Document.Dispose();
			m_Document = null;
		}

		public void GoToPage(int pageIndex)
		{
			if (!IsLoaded)
				return;
			pageIndex = Mathf.Clamp(pageIndex, 0, m_PageSizes.Length - 1);
			RectTransform container = m_Internal.m_PageContainer;
			container.anchoredPosition = new Vector2(container.anchoredPosition.x, m_PageOffsets[pageIndex]);
			UpdatePages(false);
		}

		/// <summary>
		/// Zooms so the paragraph (page coordinates) fills the viewport's width and scrolls to it.
		/// </summary>
		public void ZoomOnParagraph(PDFViewerPage page, Rect paragraph)
		{
			int pageIndex = page.transform.GetSiblingIndex();
			m_ZoomFactor = Viewport.rect.width / (paragraph.width + 2f * m_PagePaddingLeftRight);
			LayoutPages();
			RectTransform container = m_Internal.m_PageContainer;
			container.anchoredPosition = new Vector2(container.anchoredPosition.x, m_PageOffsets[pageIndex] + (m_PageSizes[pageIndex].y - paragraph.y) * m_ZoomFactor);
			UpdatePages(true);
		}

		public void SetSearchResults(IList<Link>[] results)
		{
			m_SearchResults = results;
			m_SearchHits.Clear();
			BMJEIDPOPLH = 0;
			if (results != null)
			{
				foreach (IList<Link> pageResults in results)
				{
					if (pageResults != null)
						m_SearchHits.AddRange(pageResults);
				}
			}
			if (m_SearchHits.Count > 0)
				GoToPage(m_SearchHits[0].SourceId);
			if (IsLoaded)
				UpdatePages(true);
		}

		public void GoToNextSearchResult()
		{
			if (m_SearchHits.Count == 0)
				return;
			BMJEIDPOPLH = (BMJEIDPOPLH + 1) % m_SearchHits.Count;
			GoToPage(m_SearchHits[BMJEIDPOPLH].SourceId);
		}

		public void GoToPreviousSearchResult()
		{
			if (m_SearchHits.Count == 0)
				return;
			BMJEIDPOPLH = (BMJEIDPOPLH + m_SearchHits.Count - 1) % m_SearchHits.Count;
			GoToPage(m_SearchHits[BMJEIDPOPLH].SourceId);
		}

		/// <summary>
		/// The search hits on the page, one rect per character. The renderer draws a rect of
		/// negative height from y up to y - height (page units), so each box starts at the
		/// character's bottom.
		/// </summary>
		public IList<ColoredRect> GetBackgroundColoredRectList(PdfPage page)
		{
			if (m_SearchResults == null || page.PageIndex >= m_SearchResults.Length || m_SearchResults[page.PageIndex] == null)
				return null;
			List<ColoredRect> rects = new List<ColoredRect>();
			using (PdfTextPage textPage = page.GetTextPage())
			{
				foreach (Link hit in m_SearchResults[page.PageIndex])
				{
					for (int i = hit.TargetId; i < hit.TargetId + hit.Weight; i++)
					{
						Rect box = textPage.GetCharTightRect(i);
						rects.Add(new ColoredRect(new Rect(box.x, box.y - box.height, box.width, -box.height), m_SearchResultColor));
					}
				}
			}
			return rects;
		}

		private void LayoutPages()
		{
			m_PageOffsets = new float[m_PageSizes.Length];
			float offset = m_VerticalMarginBetweenPages;
			float width = 0f;
			for (int i = 0; i < m_PageSizes.Length; i++)
			{
				RectTransform rt = (RectTransform)m_Pages[i].targetObject.transform;
				rt.anchorMin = new Vector2(0.5f, 1f);
				rt.anchorMax = new Vector2(0.5f, 1f);
				rt.pivot = new Vector2(0.5f, 1f);
				rt.sizeDelta = m_PageSizes[i] * m_ZoomFactor;
				rt.anchoredPosition = new Vector2(0f, -offset);
				m_PageOffsets[i] = offset;
				offset += rt.sizeDelta.y + m_VerticalMarginBetweenPages;
				width = Mathf.Max(width, rt.sizeDelta.x + 2f * m_PagePaddingLeftRight);
			}
			m_Internal.m_PageContainer.sizeDelta = new Vector2(width, offset);
		}

		/// <summary>
		/// Follows the scroll position: the page at the top of the viewport is the current page,
		/// and the pages overlapping the viewport are rendered (all again when forced).
		/// </summary>
		private void UpdatePages(bool force)
		{
			float top = m_Internal.m_PageContainer.anchoredPosition.y;
			float bottom = top + Viewport.rect.height;
			IndexRange range = new IndexRange();
			int current = 0;
			for (int i = 0; i < m_PageOffsets.Length; i++)
			{
				if (m_PageOffsets[i] <= top + 1f)
					current = i;
				if (m_PageOffsets[i] < bottom && m_PageOffsets[i] + m_PageSizes[i].y * m_ZoomFactor > top)
				{
					if (range.Start == -1)
						range.Start = i;
					range.End = i + 1;
				}
			}
			if (current != m_CurrentPageIndex)
			{
				m_CurrentPageIndex = current;
				if (m_Internal.m_LeftPanel != null)
					m_Internal.m_LeftPanel.OnCurrentPageChanged(current);
			}
			if (force)
			{
				IndexRange.RefreshTexturesDirectWrite(m_LastRange, new IndexRange(), m_Document, m_Pages, null, m_ZoomFactor, this, m_PageSizes);
				m_LastRange = new IndexRange();
			}
			if (!range.Equals(m_LastRange))
			{
				IndexRange.RefreshTexturesDirectWrite(m_LastRange, range, m_Document, m_Pages, null, m_ZoomFactor, this, m_PageSizes);
				m_LastRange = range;
			}
		}

		private void Update()
		{
			if (IsLoaded)
				UpdatePages(false);
		}

		protected override void OnDestroy()
		{
			UnloadDocument();
		}
	}
}
