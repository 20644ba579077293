/*
 * Shows a scrollable column of page thumbnails for a loaded PDF and loads textures only for the
 * rows that are currently visible. OnDocumentLoaded clones one item per page from the inactive
 * template under the shared container, plus a TextureDisplay per page. DoUpdate, which must be
 * driven from outside each frame, compares the visible row range with the last one and hands both
 * ranges to IndexRange to refresh textures. OnCurrentPageChanged moves the highlight. CleanUp,
 * reached on disable or unload, destroys the textures and every cloned item, leaving the template.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
	public class PDFThumbnailsViewer : UIBehaviour
	{
		/// <summary>
		/// Visible row range used on the previous refresh; a new IndexRange makes the next
		/// comparison differ, so all visible rows are loaded again.
		/// </summary>
		private IndexRange m_LastRange;
		private PDFThumbnailItem m_CurrentHighlighted;
		private RectTransform m_ViewportRectX;
		private TextureDisplay[] m_Thumbnails;
		private PdfDocument m_Document;
		private PDFViewer m_PDFViewer;
		private RectTransform m_Viewport;
		private List<PDFThumbnailItem> m_ThumbnailItems;
		private PDFViewerLeftPanel _viewerPanel;
		private bool m_IsLoaded = false;
		/// <summary>
		/// Number of DoUpdate calls to skip before computing visibility, letting the layout settle
		/// after loading or reopening the panel.
		/// </summary>
		private int frameSkip;

		public PDFThumbnailItem m_ThumbnailItemPrefab;
		public RectTransform m_ThumbnailsContainer;
		public PDFThumbnailsViewer()
		{
		}

		/// <summary>
		/// Returns an end-exclusive range of visible rows, with Start of -1 when none intersect.
		/// Child 0 of the container is the template, so row i is child i + 1. Rows are scanned in
		/// order and the scan stops at the first miss after a hit; for example, if rows 3, 4 and 5
		/// intersect, Start is 3 and End is 6.
		/// </summary>
		IndexRange CalculateVisibleRows()
		{
			IndexRange calculateVisibleRows = new IndexRange();
			int count = m_ThumbnailsContainer.childCount - 1;
			for (int i = 0; i < count; i++)
			{
				RectTransform child = m_ThumbnailsContainer.GetChild(i + 1) as RectTransform;
				var childRect = new global::UnityEngine.Rect(-m_ThumbnailsContainer.anchoredPosition - child.anchoredPosition, child.rect.size); // -ContainerInitialPosition - child.anchoredPosition
                Rect rect = new global::UnityEngine.Rect(new global::UnityEngine.Vector2(0, ((RectTransform)base.transform).rect.size.y * 0.5f), ((RectTransform)base.transform).rect.size);
                childRect.position = global::UnityEngine.Vector2.zero;
                rect.position = global::UnityEngine.Vector2.zero;
                childRect.center = -m_ThumbnailsContainer.anchoredPosition - child.anchoredPosition;
                rect.center = new Vector2(0, ((RectTransform)base.transform).rect.size.y * 0.5f);
                if (Intersects(childRect, rect))
				{
					if (calculateVisibleRows.Start == -1)
					{
						calculateVisibleRows.Start = i;
					}
					else
					{
						calculateVisibleRows.End = i + 1;
					}
				}
				else if (calculateVisibleRows.Start != -1)
				{
					break;
				}
			}
			// A single intersecting row never sets End, so End becomes Start + 1.
			if (calculateVisibleRows.Start != -1 && calculateVisibleRows.End == -1)
			{
				calculateVisibleRows.End = calculateVisibleRows.Start + 1;
			}
			return calculateVisibleRows;
		}

		public void DoOnEnable()
		{
			if (null == m_PDFViewer)
				m_PDFViewer = GetComponentInParent<PDFViewer>();

			if (null == m_ViewportRectX)
				m_ViewportRectX = transform as RectTransform;

			if (null == m_Viewport)
				m_Viewport = transform.parent as RectTransform;

			if (null == _viewerPanel)
				_viewerPanel = m_Viewport.GetComponent<PDFViewerLeftPanel>();

			if (null == m_LastRange)
				m_LastRange = new IndexRange();

			// Covers a document that finished loading while this object was inactive, since
			// OnDocumentLoaded ignores calls made then.
			if (m_IsLoaded == false && m_PDFViewer.Document != null && m_PDFViewer.Document.IsLoaded)
				OnDocumentLoaded(m_PDFViewer.Document);

			m_ThumbnailItemPrefab.gameObject.SetActive(false);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			DoOnEnable();

		}

		protected override void OnDisable()
		{
			base.OnDisable();
			if (m_IsLoaded)
				CleanUp();
		}

		private void CleanUp()
		{
			m_IsLoaded = false;
			m_Document = null;
			m_CurrentHighlighted = null;

			if (null != m_Thumbnails)
			{
				foreach (var ti in m_Thumbnails)
				{
					if (ti.Texture != null)
					{
						Texture2D to = ti.Texture;
						ti.Texture = null;
						UnityEngine.Object.Destroy(to);
						Resources.UnloadUnusedAssets();
					}
				}
			}

			m_Thumbnails = null;

			// Index 0 is skipped so the template under the same parent survives for the next load.
			int count = m_ThumbnailItemPrefab.transform.parent.childCount;
			for (int i = 1; i < count; i++)
			{
				UnityEngine.Object.Destroy(m_ThumbnailItemPrefab.transform.parent.GetChild(i).gameObject);
			}

			m_ThumbnailItemPrefab.gameObject.SetActive(false);
		}

		public void OnDocumentLoaded(PdfDocument document)
		{
			// Ignored while inactive or already loaded; DoOnEnable retries when the object becomes
			// active.
			if (m_IsLoaded == false && base.gameObject.activeInHierarchy)
			{
				m_Document = document;

				int pageCount = m_Document.FetchPageCount();

				m_Thumbnails = new TextureDisplay[pageCount];

				m_ThumbnailItems = new List<PDFThumbnailItem>();

				var currentPageIndex = m_PDFViewer.CurrentPageIndex;

				m_ThumbnailItemPrefab.gameObject.SetActive(false);


				for (int i = 0; i < pageCount; ++i)
				{
					PDFThumbnailItem item = null;

					item = UnityEngine.Object.Instantiate<GameObject>(m_ThumbnailItemPrefab.gameObject).GetComponent<PDFThumbnailItem>();
					item.transform.SetParent(m_ThumbnailItemPrefab.transform.parent, false);
					item.gameObject.SetActive(true);
					item.m_Highlighted.gameObject.SetActive(false);
					item.m_PageIndexLabel.text = (i + 1).ToString();

					m_ThumbnailItems.Add(item);

					m_Thumbnails[i] = new TextureDisplay();
					m_Thumbnails[i].spareIndex = i;
					m_Thumbnails[i].targetObject = item.m_PageThumbnailRawImage.gameObject;
					m_Thumbnails[i].pdfViewer = m_PDFViewer;
					m_Thumbnails[i].Texture = null;
				}



				// The current page is highlighted only when it is a valid index for the document.
				if (currentPageIndex >= 0 && currentPageIndex < m_PDFViewer.Document.FetchPageCount())
				{
					m_CurrentHighlighted = m_ThumbnailItems[currentPageIndex];
					m_CurrentHighlighted.m_Highlighted.gameObject.SetActive(true);
				}

				m_LastRange = new IndexRange();
                this.frameSkip = 2;
                m_IsLoaded = true;
            }
		}

		public void OnCurrentPageChanged(int pageIndex)
		{
			if (m_IsLoaded == false)
				return;

			if (m_CurrentHighlighted != null)
			{
				m_CurrentHighlighted.m_Highlighted.gameObject.SetActive(false);
			}

			// A negative index clears the highlight without selecting another item.
			if (pageIndex >= 0)
			{
				m_CurrentHighlighted = m_ThumbnailItems[pageIndex];
				m_CurrentHighlighted.m_Highlighted.gameObject.SetActive(true);
			}

			UpdateHighlightColor();
		}

		/// <summary>
		/// Edges that only touch count as intersecting, because the comparisons are strict.
		/// </summary>
		static bool Intersects(Rect first, Rect second)
		{
			//check if first.xMax > second.xMin & first.xMin < second.xMax
			if (first.xMax < second.xMin || first.xMin > second.xMax)
				return false;

			//now check for first.yMax < second.yMin || first.yMin > second.yMax
			if (first.yMax < second.yMin || first.yMin > second.yMax)
				return false;

			return true;
		}

		void UpdateHighlightColor()
		{
			if (m_CurrentHighlighted != null)
			{
				m_CurrentHighlighted.m_Highlighted.color = new Color(0.59607846f, 0.7529412f, 0.8509804f, 1f);
			}
			else if (m_CurrentHighlighted != null)
			{
				m_CurrentHighlighted.m_Highlighted.color = new Color(0.78431374f, 0.78431374f, 0.78431374f, 1f);
			}
		}

		public void DoUpdate()
		{
			// Keeps this rect's width 24 units narrower than the parent viewport, even while
			// nothing is loaded.
			if (m_ViewportRectX.sizeDelta.x != m_Viewport.sizeDelta.x - 24f)
				m_ViewportRectX.sizeDelta = new global::UnityEngine.Vector2(m_Viewport.sizeDelta.x - 24, m_ViewportRectX.sizeDelta.y);

			if (m_IsLoaded == false || _viewerPanel.IsOpened == false)
			{
				// While the panel is closed the skip counter is reset, so two more updates pass
				// after it reopens.
				if (_viewerPanel.IsOpened == false)
					frameSkip = 2;

				return;
			}

			if (frameSkip > 0)
			{
				frameSkip -= 1;
				return;
			}

			var visibleRowsRange = CalculateVisibleRows();
			// Textures are refreshed only when the visible range changes, passing both the old and
			// the new range with a scale of 0.25.
			if (!visibleRowsRange.Equals(m_LastRange))
			{
				IndexRange.RefreshTexturesDirectWrite(m_LastRange, visibleRowsRange, m_Document, m_Thumbnails, null, 0.25f, null, m_PDFViewer.GetCachedNormalPageSizes());
				m_LastRange = visibleRowsRange;
			}
		}

		public void OnDocumentUnloaded()
		{
			CleanUp();
		}
	}
}
