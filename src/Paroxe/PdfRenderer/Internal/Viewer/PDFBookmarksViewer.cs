/*
 * Builds a list of top-level bookmark items for a loaded PDF document, and hides or shows that
 * list through a CanvasGroup. Enabling the component caches its viewer and CanvasGroup, hides the
 * list, and loads bookmarks at once if the viewer's document is already loaded. Disabling the
 * component, or unloading the document, destroys the created items and hides the list again. A
 * shared loaded flag stops a second load until Unload clears it. DoUpdate keeps the list's width
 * tied to its parent's width.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Paroxe.PdfRenderer.Internal.Viewer;
using Paroxe.PdfRenderer;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
    public class PDFBookmarksViewer : UIBehaviour
    {
        public RectTransform m_BooksmarksContainer;
        public PDFBookmarkListItem m_ItemPrefab;
        public Image m_LastHighlightedImage;

        CanvasGroup m_CanvasGroup;

        /// <summary>
        /// Set only after the items are built, and DoUpdate reads the item list only while it is
        /// true.
        /// </summary>
        bool m_bInitialized = false;
        RectTransform m_ParentRectTransform;

        /// <summary>
        /// Set before the bookmark lookup, so it stays true even when the document has no
        /// bookmarks; only Unload clears it.
        /// </summary>
        bool m_bIsDocumentLoaded = false;
        PdfDocument m_Document;
        PDFViewer m_PDFViewer;


        RectTransform m_RectTransform;
        List<RectTransform> m_ItemsRectTransform;


        public void OnDocumentLoaded(PdfDocument document)
        {
            if (m_bIsDocumentLoaded)
                return;

            // A load on an inactive object is skipped, and DoOnEnable tries the load again once
            // the object is enabled.
            if (!gameObject.activeInHierarchy)
                return;

            m_bIsDocumentLoaded = true;

            m_Document = document;

            m_ItemsRectTransform = new List<RectTransform>();

            m_RectTransform = transform as RectTransform;
            m_ParentRectTransform = transform.parent as RectTransform;

            PdfBookmark bookmarks = m_Document.GetBookmarkChild(GetComponentInParent<PDFViewer>());

            if (bookmarks == null)
                return;

            // The prefab is made active for the loop so each copy is instantiated active, then it
            // is hidden again after the loop.
            m_ItemPrefab.gameObject.SetActive(true);

            foreach (PdfBookmark child in bookmarks.IterateChildren())
            {
                PDFBookmarkListItem newItem = null;

                newItem = Instantiate(m_ItemPrefab.gameObject).GetComponent<PDFBookmarkListItem>();
                RectTransform r = newItem.transform as RectTransform;

                r.SetParent(m_BooksmarksContainer, false);
                r.localScale = Vector3.one;
                // Each item is anchored to the container's top-left corner with zero offsets, and
                // Initilize gets level 0 for these top-level bookmarks.
                r.anchorMin = new Vector2(0, 1);
                r.anchorMax = new Vector2(0, 1);
                r.offsetMin = Vector2.zero;
                r.offsetMax = Vector2.zero;

                m_ItemsRectTransform.Add(newItem.transform as RectTransform);
                newItem.Initilize(child, 0, false);
            }

            m_ItemPrefab.gameObject.SetActive(false);

            m_bInitialized = true;

            //Appear items
            if (GetComponentInParent<PDFViewerLeftPanel>().m_Thumbnails.gameObject.GetComponent<CanvasGroup>().alpha == 0f)
            {
                StartCoroutine(PickSmallestElement());
            }
        }

        public void OnDocumentUnloaded()
        {
            Unload();
        }

        /// <summary>
        /// Waits three frames, then sets the CanvasGroup alpha to 1 to show the list.
        /// </summary>
        IEnumerator PickSmallestElement()
        {
            yield return null;
            yield return null;
            yield return null;

            m_CanvasGroup.alpha = 1f;
        }

        void Unload()
        {
            if (!m_bIsDocumentLoaded)
                return;


            m_bIsDocumentLoaded = false;
            m_bInitialized = false;

            m_ItemsRectTransform = null;
            m_Document = null;


            // The loop starts at index 1, so the container's first child is kept and every later
            // child is destroyed.
            for (int i = 1; i < m_BooksmarksContainer.transform.childCount; ++i)
            {
                Destroy(m_BooksmarksContainer.transform.GetChild(i).gameObject);
            }

            m_ItemPrefab.gameObject.SetActive(false);

            //Disapper items
            m_CanvasGroup.alpha = 0;

        }


        #region DownPasses
        protected override void OnEnable()
        {
            base.OnEnable();

            DoOnEnable();
        }

        public void DoOnEnable()
        {
            if (m_PDFViewer == null)
            {
                m_PDFViewer = GetComponentInParent<PDFViewer>();
            }

            if (m_CanvasGroup == null)
            {
                m_CanvasGroup = GetComponent<CanvasGroup>();
            }

            if (m_RectTransform == null)
            {
                m_RectTransform = transform as RectTransform;
            }

            // Each enable starts hidden, with the prefab inactive and alpha 0, before any reload
            // of the viewer's current document.
            m_ItemPrefab.gameObject.SetActive(false);
            m_CanvasGroup.alpha = 0f;
            if (!m_bIsDocumentLoaded)
            {
                if (m_PDFViewer.Document != null)
                {
                    if (m_PDFViewer.Document.IsLoaded)
                    {
                        OnDocumentLoaded(m_PDFViewer.Document);

                    }

                }
            }

        }


        protected override void OnDisable()
        {
            base.OnDisable();
            // Disabling clears the items, so enabling again rebuilds them through DoOnEnable.
            if (m_bIsDocumentLoaded)
                Unload();
        }


        public void DoUpdate()
        {
            if (m_bInitialized)
            {
                float newHeight = 0f;

                foreach (RectTransform t in m_ItemsRectTransform)
                {
                    newHeight += t.sizeDelta.y;
                }
            }

            // The parent reference is set only by OnDocumentLoaded, so before a load the width is
            // left unchanged.
            if (m_RectTransform != null && m_ParentRectTransform != null)
            {
                // Keeps the width 24 units narrower than the parent, so a parent 300 wide gives
                // 276; the height is kept, and the size is written only when it differs.
                if (m_RectTransform.sizeDelta.x != m_ParentRectTransform.sizeDelta.x - 24)
                {
                    m_RectTransform.sizeDelta = new Vector2(m_ParentRectTransform.sizeDelta.x - 24, m_RectTransform.sizeDelta.y);
                }
            }

        }

        #endregion
    }
}
