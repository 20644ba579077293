/*
 * Handles clicks on one rendered page of the PDF viewer. On each click the press position is
 * mapped into page coordinates, and any link found there is handed to LinkDispatcher. Otherwise,
 * on a double click with m_EnableHyperlinks set, a full-width text band around the press point is
 * grown until its text stops changing, and the viewer zooms on that band. The page is fetched from
 * the viewer's document by this object's sibling index and released on disable or destroy. The
 * viewer and camera are resolved lazily on enable and on parent change.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
    public class PDFViewerPage : UIBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        private PDFViewer m_Viewer;
        private Camera m_Camera;

        public Texture2D m_HandCursor;

        public PdfPage m_Page;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (m_Viewer == null)
                m_Viewer = GetComponentInParent<PDFViewer>();

            // With no document loaded, or no m_DoubleClickTextHighlightTree, the click is ignored
            // entirely.
            if (m_Viewer.m_Document == null)
                return;

            if (m_Viewer.m_DoubleClickTextHighlightTree == null)
                return;

            if (m_Page == null)
                m_Viewer.m_Document.GetPage(transform.GetSiblingIndex());

            // Link lookup runs on every click, single or double, and a link always takes priority
            // over paragraph zoom.
            PdfLink pdfLink = OneClickTextSelection(eventData.pressPosition, eventData.pressEventCamera);

            if (pdfLink != null)
            {
                // Test if the author of the pdf put an hyperlink on the touched word
                LinkDispatcher.RouteToSecondaryHandler(m_Viewer, pdfLink);
            }
            else
            {
                if (m_Viewer.m_EnableHyperlinks && eventData.clickCount == 2)
                {
                    using (PdfTextPage text = m_Page.RetrieveTextPage())
                    {
                        Rect uRect = new Rect();
                        // The press position is used rather than the release position, so a click
                        // that drifted still targets where it began.
                        Vector2 localPoint = eventData.pressPosition;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, localPoint, eventData.pressEventCamera, out localPoint);


                        RectTransform rt = transform as RectTransform;
                        // Shifting by half the size moves a centered-pivot origin to the
                        // bottom-left corner.
                        localPoint += rt.sizeDelta.x * 0.5f * Vector2.right;
                        localPoint += rt.sizeDelta.y * 0.5f * Vector2.up;

                        // Scaling x by height/width maps the page into a square of side height,
                        // matching the square device box below. Example: size 600x800 and local
                        // (0,0) become (300,400), then (400,400), the center of an 800x800 box.
                        localPoint = localPoint.x * (rt.sizeDelta.y / rt.sizeDelta.x) * Vector2.right +
                                     localPoint.y * Vector2.up;

                        Vector2 pdfPoint = m_Page.DeviceToPageRotated(0, 0, (int) rt.sizeDelta.y, (int) rt.sizeDelta.y,
                            PdfPage.PageRotation.Normal, (int) localPoint.x, (int) localPoint.y);

                        // The page width at scale 1 becomes the right edge, so every text query
                        // spans the full page width.
                        Vector2 charBox = m_Page.GetPageSizeCached(1.0f);

                        // The left/right padding is reused as the distance the band must grow with
                        // no text change before a search stops.
                        float maxWidth = m_Viewer.m_PagePaddingLeftRight;

                        string currentFoundString = GetBoundedText(text, 0, pdfPoint.y, charBox.x, pdfPoint.y - 1);
                        // Only a line whose trimmed text is longer than 4 characters starts a
                        // paragraph search.
                        if (!string.IsNullOrEmpty(currentFoundString.Trim()) && currentFoundString.Trim().Length > 4)
                        {

                            string prevFoundString = currentFoundString;

                            float yoffset = 0;
                            float yoffset2 = 0;
                            float noMatchOffset = 0;

                            // The bottom edge moves down 2 units per step. noMatchOffset counts
                            // unchanged steps and resets on any new text. Example: with padding
                            // 10, five unchanged steps in a row end the loop. With padding 0, the
                            // loop stops after its first step.
                            while (true)
                            {
                                yoffset += 2.0f;
                                currentFoundString = GetBoundedText(text, 0, pdfPoint.y, charBox.x, pdfPoint.y - yoffset);
                                if (currentFoundString == prevFoundString)
                                    noMatchOffset += 2.0f;
                                else
                                    noMatchOffset = 0;

                                if (noMatchOffset >= maxWidth)
                                    break;

                                prevFoundString = currentFoundString;
                            }

                            noMatchOffset = 0;
                            // With the bottom edge now fixed, the top edge moves up in the same
                            // way. prevFoundString carries over from the downward pass.
                            while (true)
                            {
                                yoffset2 += 2.0f;
                                currentFoundString = GetBoundedText(text, 0, pdfPoint.y + yoffset2, charBox.x,
                                    pdfPoint.y - yoffset);
                                if (currentFoundString == prevFoundString)
                                    noMatchOffset += 2.0f;
                                else
                                    noMatchOffset = 0;

                                if (noMatchOffset >= maxWidth)
                                    break;

                                prevFoundString = currentFoundString;
                            }

                            // The rectangle spans the full page width. Its height is the distance
                            // between the grown top and bottom edges, including the trailing
                            // unchanged steps.
                            uRect = new Rect(0, pdfPoint.y + yoffset2, charBox.x,
                                (pdfPoint.y + yoffset2) - (pdfPoint.y - yoffset));


                            m_Viewer.ZoomOnParagraph(this, uRect);
                        }

                    }
                }
            }
        }

        protected override void OnEnable()
        {
            if (m_Viewer == null)
                m_Viewer = GetComponentInParent<PDFViewer>();

            if (m_Camera == null)
                m_Camera = GetParentCameraFromRectTransform(transform as RectTransform);
        }

        protected override void OnDisable()
        {
            // The page is fetched again on the next click after re-enabling.
            if (m_Page != null)
                m_Page.Dispose();

            m_Page = null;
        }

        private PdfLink OneClickTextSelection(Vector2 mousePosition, Camera camera)
        {
            if (m_Viewer == null)
                m_Viewer = GetComponentInParent<PDFViewer>();

            // Pages are matched to document pages by order among siblings.
            if (m_Page == null)
                m_Page = m_Viewer.m_Document.GetPage(transform.GetSiblingIndex());

            Vector2 localPoint;
            // When the screen point cannot be mapped onto the rect's plane, no link lookup happens
            // and null is returned.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, mousePosition, camera, out localPoint))
            {
                RectTransform rt = transform as RectTransform;

                localPoint += rt.sizeDelta.x * 0.5f * Vector2.right;
                localPoint += rt.sizeDelta.y * 0.5f * Vector2.up;

                localPoint = localPoint.x * (rt.sizeDelta.y / rt.sizeDelta.x) * Vector2.right + localPoint.y * Vector2.up;

                // This uses the same corner shift and square scaling as the double-click path, so
                // links and text share one coordinate mapping.
                Vector2 pdfPoint = m_Page.DeviceToPageRotated(0, 0, (int)rt.sizeDelta.y, (int)rt.sizeDelta.y, PdfPage.PageRotation.Normal, (int)localPoint.x, (int)localPoint.y);

                PdfLink pdfLink = m_Page.FindLinkAtPoint(pdfPoint);

                return pdfLink;
            }
            return null;
        }

        private string GetBoundedText(PdfTextPage textPage, float left, float top, float right, float bottom)
        {
            // Bounds are passed in left, top, right, bottom order, with a fixed 4096 as the last
            // argument.
            return textPage.GetBoundedTextWideB(left, top, right, bottom, 4096);
        }

        protected override void OnTransformParentChanged()
        {
            if (m_Viewer == null)
                m_Viewer = GetComponentInParent<PDFViewer>();

            if (m_Camera == null)
                m_Camera = GetParentCameraFromRectTransform(transform as RectTransform);
        }

        protected override void OnDestroy()
        {
            if (m_Page != null)
                m_Page.DisposePage();

            m_Page = null;
        }

        /// <summary>
        /// Recursion goes up through parents while each has a RectTransform parent, and returns
        /// null at the top of that chain.
        /// </summary>
        private Camera GetParentCameraFromRectTransform(RectTransform parentRectTransform)
        {
            RectTransform parentRectTransformParent = parentRectTransform.parent as RectTransform;

            if (parentRectTransformParent != null)
            {
                Canvas canvasComponent = GetComponent<Canvas>();

                if (canvasComponent != null && canvasComponent.worldCamera != null)
                    return canvasComponent.worldCamera;
                else
                {
                    return GetParentCameraFromRectTransform(parentRectTransformParent);
                }
            }

            return null;
        }

        #region PointerEventData handling

        public void OnPointerDown(PointerEventData pointerEventData)
        {
        }

        public void OnPointerUp(PointerEventData pointerEventData)
        {
        }

        #endregion

    }
}
