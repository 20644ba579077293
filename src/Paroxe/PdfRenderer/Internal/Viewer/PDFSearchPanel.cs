/*
 * Drives a slide-down search bar for a PDFViewer and runs the text search for it. Opening or
 * closing resets m_Visibility, and Update then animates the panel over m_PanelShowDuration
 * seconds. When the opening slide ends, Update focuses the input field, which starts a search on a
 * PDFProgressiveSearch made when the viewer loads a document. Progress and result events from that
 * search update the "N of M" counter and pass the results to the viewer. Disabling the panel or
 * unloading the document destroys the search object.
 */
using System.Collections.Generic;
using Paroxe.PdfRenderer.Internal;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
  public class PDFSearchPanel :
    UIBehaviour
  {
    /// <summary>
    /// Seconds for a full slide; each frame adds deltaTime / 0.4 to m_Visibility, so at a deltaTime
    /// of 0.02 the slide takes 20 frames.
    /// </summary>
    private float m_PanelShowDuration = 0.4f;
    public Button m_CloseButton;
    public Text m_TotalResultText;
    public Image m_ValidatorImage;
    public RectTransform m_ContentPanel;
    public InputField m_InputField;
    public Button m_PreviousButton;
    public Button m_NextButton;
    public Image m_MatchCaseCheckBox;
    public Image m_MatchWholeWordCheckBox;
    /// <summary>
    /// Holds the last value seen from m_Viewer.BMJEIDPOPLH, so Update rebuilds the counter text
    /// only when that value changes.
    /// </summary>
    private int m_LastSelectedResultIndex;
    private PdfTextSearch.SearchFlags m_SearchMode;
    /// <summary>
    /// Set to false whenever a search is started and to true in OnSearchResultsReady; until then
    /// the counter shows "1" as its current index.
    /// </summary>
    private bool m_ResultsReceived = false;
    private PDFViewer m_Viewer;
    private string m_LastSearchedText;
    private PDFProgressiveSearch m_CurrentSearch;
    private bool m_IsSubscribedToSearch = false;
    private int m_ResultsCount = 0;
    /// <summary>
    /// Runs from 0 to 1 as the slide animation plays. Open and Close both reset it to 0, and it
    /// starts at 1 so nothing animates before the first Open.
    /// </summary>
    private float m_Visibility = 1f;
    private bool m_IsOpened = false;

    public void Toggle()
    {
      if (this.m_IsOpened)
        this.Close();
      else
        this.Open();
    }

    public void Open()
    {
      // Opening is refused while no document is loaded.
      if (this.m_IsOpened || !this.m_Viewer.IsLoaded)
        return;
      this.m_IsOpened = true;
      this.m_Visibility = 0.0f;
      // Clearing the last searched text makes the search rerun when the slide finishes, even if
      // the field still holds the old query.
      this.m_LastSearchedText = string.Empty;
    }

    public void Close()
    {
      if (!this.m_IsOpened)
        return;
      this.m_IsOpened = false;
      this.m_Visibility = 0.0f;
      // Stops the running search and clears the viewer's results, so closed panels leave no
      // results behind.
      if ((Object) this.m_CurrentSearch != (Object) null)
        this.m_CurrentSearch.Abort();
      this.m_Viewer.SetSearchResults((IList<Link>[]) null);
      // Deselects only when the input field holds the selection, so another selected UI element is
      // left alone.
      if (!((Object) EventSystem.current.currentSelectedGameObject == (Object) this.m_InputField.gameObject))
        return;
      EventSystem.current.SetSelectedGameObject((GameObject) null);
    }

    private void Update()
    {
      // Close returns at once if the panel is already closed, so calling it every frame while
      // nothing is loaded costs little.
      if (!this.m_Viewer.IsLoaded)
        this.Close();
      if (this.m_IsOpened && this.m_LastSelectedResultIndex != this.m_Viewer.BMJEIDPOPLH)
      {
        this.m_LastSelectedResultIndex = this.m_Viewer.BMJEIDPOPLH;
        this.UpdateResultsText();
      }
      if (this.m_IsOpened && (double) this.m_Visibility < 1.0)
      {
        this.m_Visibility = Mathf.Clamp01(this.m_Visibility + Time.deltaTime / this.m_PanelShowDuration);
        // The slide moves only on y, from 135 toward 0, and keeps the current x. The eased factor
        // shapes the motion.
        this.m_ContentPanel.anchoredPosition = Vector2.Lerp(new Vector2(this.m_ContentPanel.anchoredPosition.x, 135f), new Vector2(this.m_ContentPanel.anchoredPosition.x, 0.0f), Easing.EaseOutCubic(this.m_Visibility, 0.0f, 1f, 1f));
        if ((double) this.m_Visibility != 1.0)
          return;
        // At the end of the slide the field is focused and clicked, and OnInputFieldEndEdit runs
        // the pending query.
        EventSystem.current.SetSelectedGameObject(this.m_InputField.gameObject);
        this.m_InputField.OnPointerClick(new PointerEventData(EventSystem.current));
        this.OnInputFieldEndEdit();
      }
      else
      {
        // This point is reached when the panel is closed or fully shown; only a closing slide
        // still in progress goes on.
        if (this.m_IsOpened || (double) this.m_Visibility >= 1.0)
          return;
        this.m_Visibility = Mathf.Clamp01(this.m_Visibility + Time.deltaTime / this.m_PanelShowDuration);
        // Using 1 - m_Visibility mirrors the opening motion, so the panel slides back toward y =
        // 135.
        this.m_ContentPanel.anchoredPosition = Vector2.Lerp(new Vector2(this.m_ContentPanel.anchoredPosition.x, 135f), new Vector2(this.m_ContentPanel.anchoredPosition.x, 0.0f), Easing.EaseOutCubic(1f - this.m_Visibility, 0.0f, 1f, 1f));
        if ((double) this.m_Visibility != 1.0)
          return;
        // The counter is reset only after the closing slide ends, so the old text stays visible
        // while the panel leaves.
        this.m_TotalResultText.text = "0 of 0";
      }
    }

    private void UpdateResultsText()
    {
      if (this.m_ResultsCount > 0)
        this.m_TotalResultText.text = (this.m_ResultsReceived ? this.m_Viewer.BMJEIDPOPLH + 1 : 1).ToString() + " of " + (object) this.m_ResultsCount;
      else
        this.m_TotalResultText.text = "0 of 0";
      // An empty query hides both the counter and the validator image. With results, only the
      // counter shows. With no results, the counter shows and the validator fades in to 0.4 alpha
      // once results have arrived.
      if (string.IsNullOrEmpty(this.m_InputField.text.Trim()))
      {
        this.m_ValidatorImage.color = new Color(this.m_ValidatorImage.color.r, this.m_ValidatorImage.color.g, this.m_ValidatorImage.color.b, 0.0f);
        this.m_TotalResultText.color = new Color(this.m_TotalResultText.color.r, this.m_TotalResultText.color.g, this.m_TotalResultText.color.b, 0.0f);
      }
      else if (this.m_ResultsCount > 0)
      {
        this.m_ValidatorImage.color = new Color(this.m_ValidatorImage.color.r, this.m_ValidatorImage.color.g, this.m_ValidatorImage.color.b, 0.0f);
        this.m_TotalResultText.color = new Color(this.m_TotalResultText.color.r, this.m_TotalResultText.color.g, this.m_TotalResultText.color.b, 1f);
      }
      else
      {
        this.m_ValidatorImage.color = new Color(this.m_ValidatorImage.color.r, this.m_ValidatorImage.color.g, this.m_ValidatorImage.color.b, this.m_ResultsReceived ? 0.4f : 0.0f);
        this.m_TotalResultText.color = new Color(this.m_TotalResultText.color.r, this.m_TotalResultText.color.g, this.m_TotalResultText.color.b, 1f);
      }
      RectTransform transform = this.m_ValidatorImage.transform as RectTransform;
      // The validator image is resized to the counter's text width plus 18 units of padding.
      transform.sizeDelta = new Vector2(this.m_TotalResultText.preferredWidth + 18f, transform.sizeDelta.y);
    }

    protected override void OnDisable()
    {
      base.OnDisable();
      // The search object is destroyed before the viewer events are dropped, so no search
      // callbacks reach a disabled panel.
      this.DestroySearch();
      this.m_Viewer.OnDocumentLoaded -= new PDFViewer.ViewerEventHandler(this.OnViewerDocumentLoaded);
      this.m_Viewer.OnDocumentUnloaded -= new PDFViewer.ViewerEventHandler(this.OnViewerDocumentUnloaded);
    }

    private void OnSearchResultsReady(PDFProgressiveSearch search, IList<Link>[] results)
    {
      this.m_ResultsReceived = true;
      this.m_Viewer.SetSearchResults(results);
    }

    private void OnViewerDocumentUnloaded(PDFViewer sender, PdfDocument document) => this.DestroySearch();

    private void DestroySearch()
    {
      if (!((Object) this.m_CurrentSearch != (Object) null))
        return;
      // The flag prevents removing handlers that were never added.
      if (this.m_IsSubscribedToSearch)
      {
        this.m_CurrentSearch.ResultsReady -= new PDFProgressiveSearch.SearchResultsHandler(this.OnSearchResultsReady);
        this.m_CurrentSearch.ProgressChanged -= new PDFProgressiveSearch.SearchProgressHandler(this.OnSearchProgressChanged);
        this.m_IsSubscribedToSearch = false;
      }
      Object.Destroy((Object) this.m_CurrentSearch.gameObject);
      // Clearing the reference lets the next document load create a new search.
      this.m_CurrentSearch = (PDFProgressiveSearch) null;
    }

    public void OnMatchCaseClicked()
    {
      // The checkbox image's enabled state stores the option. Both handlers map the two images to
      // one of four SearchFlags values.
      this.m_MatchCaseCheckBox.enabled = !this.m_MatchCaseCheckBox.enabled;
      if (this.m_MatchCaseCheckBox.enabled && this.m_MatchWholeWordCheckBox.enabled)
        this.m_SearchMode = PdfTextSearch.SearchFlags.MATCH_CASE_AND_WHOLE_WORD;
      else if (this.m_MatchCaseCheckBox.enabled && !this.m_MatchWholeWordCheckBox.enabled)
        this.m_SearchMode = PdfTextSearch.SearchFlags.MATCH_CASE;
      else if (!this.m_MatchCaseCheckBox.enabled && this.m_MatchWholeWordCheckBox.enabled)
        this.m_SearchMode = PdfTextSearch.SearchFlags.MATCH_WHOLE_WORD;
      else
        this.m_SearchMode = PdfTextSearch.SearchFlags.NONE;
      if (!((Object) this.m_CurrentSearch != (Object) null))
        return;
      // A changed option reruns the current query at once, but only when a search object exists.
      this.m_ResultsReceived = false;
      this.m_CurrentSearch.StartSearch(this.m_InputField.text.Trim(), this.m_SearchMode);
    }

    public void OnMatchWholeWordCliked()
    {
      this.m_MatchWholeWordCheckBox.enabled = !this.m_MatchWholeWordCheckBox.enabled;
      if (this.m_MatchCaseCheckBox.enabled && this.m_MatchWholeWordCheckBox.enabled)
        this.m_SearchMode = PdfTextSearch.SearchFlags.MATCH_CASE_AND_WHOLE_WORD;
      else if (this.m_MatchCaseCheckBox.enabled && !this.m_MatchWholeWordCheckBox.enabled)
        this.m_SearchMode = PdfTextSearch.SearchFlags.MATCH_CASE;
      else if (!this.m_MatchCaseCheckBox.enabled && this.m_MatchWholeWordCheckBox.enabled)
        this.m_SearchMode = PdfTextSearch.SearchFlags.MATCH_WHOLE_WORD;
      else
        this.m_SearchMode = PdfTextSearch.SearchFlags.NONE;
      if (!((Object) this.m_CurrentSearch != (Object) null))
        return;
      this.m_ResultsReceived = false;
      this.m_CurrentSearch.StartSearch(this.m_InputField.text.Trim(), this.m_SearchMode);
    }

    public void OnInputFieldEndEdit()
    {
      // Repeated end-edit events with the same trimmed text do not restart the search.
      if (!((Object) this.m_CurrentSearch != (Object) null) || !(this.m_InputField.text.Trim() != this.m_LastSearchedText))
        return;
      this.m_ResultsReceived = false;
      this.m_LastSearchedText = this.m_InputField.text.Trim();
      this.m_CurrentSearch.StartSearch(this.m_InputField.text.Trim(), this.m_SearchMode);
    }

    protected override void OnEnable()
    {
      base.OnEnable();
      // The viewer is looked up in the parents only once and then cached.
      if ((Object) this.m_Viewer == (Object) null)
        this.m_Viewer = this.GetComponentInParent<PDFViewer>();
      this.m_Viewer.OnDocumentLoaded += new PDFViewer.ViewerEventHandler(this.OnViewerDocumentLoaded);
      this.m_Viewer.OnDocumentUnloaded += new PDFViewer.ViewerEventHandler(this.OnViewerDocumentUnloaded);
    }

    private void OnViewerDocumentLoaded(PDFViewer sender, PdfDocument document)
    {
      // A search is created only when none exists; it gets the current document and
      // sender.IAGFBFCMONC.
      if ((Object) this.m_CurrentSearch == (Object) null)
        this.m_CurrentSearch = PDFProgressiveSearch.CreateSearch(this.m_Viewer.CurrentDocument, sender.IAGFBFCMONC);
      this.m_CurrentSearch.ResultsReady += new PDFProgressiveSearch.SearchResultsHandler(this.OnSearchResultsReady);
      this.m_CurrentSearch.ProgressChanged += new PDFProgressiveSearch.SearchProgressHandler(this.OnSearchProgressChanged);
      this.m_IsSubscribedToSearch = true;
    }

    private void OnSearchProgressChanged(PDFProgressiveSearch search, int resultsCount)
    {
      // Called as the search advances, so the "of M" part of the counter grows while results are
      // still being found.
      this.m_ResultsCount = resultsCount;
      this.UpdateResultsText();
    }

    public void OnPreviousButton() => this.m_Viewer.GoToPreviousSearchResult();

    public void OnNextButton() => this.m_Viewer.GoToNextSearchResult();

    public void OnCloseButton() => this.Close();
  }
}
