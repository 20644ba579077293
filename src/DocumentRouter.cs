/*
 * Routes viewer and link actions for a BookmarkAnchor, either forwarding them to the anchor or
 * answering with a fixed value. Navigation requests pass the page index straight to the anchor's
 * GoToPage. Requests that carry a PdfDocument reload it through LoadDocument at the given page.
 * Path and text queries answer without touching the anchor, and notification hooks have empty
 * bodies. Only HandleUri and HandleLaunch inspect their input: each uses the string's last four
 * characters to decide whether to open it as a PDF, and only HandleUri can pass other links to the
 * platform.
 */
using UnityEngine;

internal class DocumentRouter : DocumentHandlerBase 
{
	public string ResolveRemotePassword(BookmarkAnchor anchor,string text)
	{
		// Like the other text getters here, this ignores the incoming text and returns an empty
		// string.
		return string.Empty;
	}
	
	public string GetFallbackText(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public void OnBeforeLoad(BookmarkAnchor anchor)
	{
		
	}
	
	public void HandleGoTo(BookmarkAnchor anchor,int pageIndex)
	{
		// There is no range check here: the index goes to GoToPage exactly as received, as in
		// every page-navigation method in this class.
		anchor.GoToPage(pageIndex);
	}
	
	public void OnAfterLoad(BookmarkAnchor anchor)
	{
		
	}
	
	public string GetDefaultTitle(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public void HandleRemoteGoToResolved(BookmarkAnchor anchor,PdfDocument document,int pageIndex)
	{
		// Every LoadDocument call in this class passes an empty string as the second argument and
		// the page index unchanged, so a resolved remote go-to opens the document at its target
		// page.
		anchor.LoadDocument(document,string.Empty,pageIndex);
	}
	
	public void JumpToPage(BookmarkAnchor anchor,int pageIndex)
	{
		anchor.GoToPage(pageIndex);
	}
	
	public void OnDocumentClosed(BookmarkAnchor anchor)
	{
		
	}
	
	public void OpenSourceAtPage(BookmarkAnchor anchor,PdfDocument document,int pageIndex)
	{
		anchor.LoadDocument(document,string.Empty,pageIndex);
	}
	
	public string ResolveRemotePath(BookmarkAnchor anchor,string path)
	{
		// Path queries here return the argument itself, so a null path comes back as null.
		return path;
	}
	
	public string GetStatusText(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public DocumentRouter()
	{
		
	}
	
	public string ExpandPath(BookmarkAnchor anchor,string path)
	{
		return path;
	}
	
	/// <summary>
	/// An unresolved remote go-to is dropped: nothing is loaded and no navigation happens.
	/// </summary>
	public void HandleRemoteGoToUnresolved(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public string CanonicalPath(BookmarkAnchor anchor,string path)
	{
		return path;
	}
	
	public void OnTextChanged(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public void GoToPageIndex(BookmarkAnchor anchor,int pageIndex)
	{
		anchor.GoToPage(pageIndex);
	}
	
	public void OnSearchCleared(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public void SeekToPage(BookmarkAnchor anchor,int pageIndex)
	{
		anchor.GoToPage(pageIndex);
	}
	
	public string ResolveLocalPath(BookmarkAnchor anchor,string path)
	{
		return path;
	}
	
	public void OpenSourceOnPage(BookmarkAnchor anchor,PdfDocument document,int pageIndex)
	{
		anchor.LoadDocument(document,string.Empty,pageIndex);
	}
	
	public string ResolveRelativePath(BookmarkAnchor anchor,string path)
	{
		return path;
	}
	
	public void HandleUri(BookmarkAnchor anchor,string url)
	{
		// Trim throws on a null url. The trimmed copy is used only for the extension test, and the
		// untrimmed url is what gets loaded or opened.
		string trimmed=url.Trim();
		// This passes when the last four characters contain "pdf" in any case. "Report.PDF" gives
		// ".pdf" and loads, and "a.pdfx" gives "pdfx" and also loads. "doc.txt" fails and falls
		// through to the link branch.
		if(trimmed.Length>=4&&trimmed.Substring(trimmed.Length-4).ToLower().Contains("pdf"))
		{
			// This loads from the web starting at page 0, with an empty second argument, and runs
			// whatever the value of AllowOpenUrl.
			anchor.LoadDocumentFromWeb(url,string.Empty,0);
		}
		else if(anchor.AllowOpenUrl)
		{
			// Only http:, https: and ftp: links reach the platform, matched without regard to case
			// after trimming. Any other scheme, such as mailto:, is ignored without feedback.
			if(url.Trim().ToLowerInvariant().StartsWith("http:")||url.Trim().ToLowerInvariant().StartsWith("https:")||url.Trim().ToLowerInvariant().StartsWith("ftp:"))
			{
				// Application.OpenURL hands the link to the system's default handler.
				Application.OpenURL(url);
			}
		}
	}
	
	public string ToAbsolutePath(BookmarkAnchor anchor,string path)
	{
		return path;
	}
	
	public void OnPageChanged(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public void OnViewerReady(BookmarkAnchor anchor)
	{
		
	}
	
	public void OnSelectionChanged(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public string GetHelpText(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public void OnViewerClosing(BookmarkAnchor anchor)
	{
		
	}
	
	public void LoadSourceInPlace(BookmarkAnchor anchor,PdfDocument document,int pageIndex)
	{
		anchor.LoadDocument(document,string.Empty,pageIndex);
	}
	
	public void OnViewerOpened(BookmarkAnchor anchor)
	{
		
	}
	
	public void OnFileDropped(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public void OnViewerRefresh(BookmarkAnchor anchor)
	{
		
	}
	
	public string RewritePath(BookmarkAnchor anchor,string path)
	{
		return path;
	}
	
	public string SanitizePath(BookmarkAnchor anchor,string path)
	{
		return path;
	}
	
	public void OnSearchStarted(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public void OnSearchFinished(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public string GetSearchHint(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public void ScrollToPage(BookmarkAnchor anchor,int pageIndex)
	{
		anchor.GoToPage(pageIndex);
	}
	
	/// <summary>
	/// This uses the same last-four-characters test as HandleUri. Unlike that method, a non-PDF
	/// path is ignored and never offered to the browser.
	/// </summary>
	public void HandleLaunch(BookmarkAnchor anchor,string path)
	{
		string trimmed=path.Trim();
		if(trimmed.Length>=4&&trimmed.Substring(trimmed.Length-4).ToLower().Contains("pdf"))
		{
			// Unlike HandleUri, this opens through LoadDocumentWithFile, starting at page 0 with
			// the untrimmed path.
			anchor.LoadDocumentWithFile(path,string.Empty,0);
		}
	}
	
	public string GetCaptionText(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public void MoveToPage(BookmarkAnchor anchor,int pageIndex)
	{
		anchor.GoToPage(pageIndex);
	}
	
	public string GetTooltipText(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public void ReloadSourceAtPage(BookmarkAnchor anchor,PdfDocument document,int pageIndex)
	{
		// Reloading uses the same LoadDocument call as opening, so it lands on the requested page
		// rather than the current one.
		anchor.LoadDocument(document,string.Empty,pageIndex);
	}
	
	public string GetMessageText(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public void NavigatePageNow(BookmarkAnchor anchor,int pageIndex)
	{
		anchor.GoToPage(pageIndex);
	}
	
	public void OpenSourceDirect(BookmarkAnchor anchor,PdfDocument document,int pageIndex)
	{
		anchor.LoadDocument(document,string.Empty,pageIndex);
	}
	
	public void OpenSourceFallback(BookmarkAnchor anchor,PdfDocument document,int pageIndex)
	{
		anchor.LoadDocument(document,string.Empty,pageIndex);
	}
	
	public void OnViewerPaused(BookmarkAnchor anchor)
	{
		
	}
	
	public void ReturnToPage(BookmarkAnchor anchor,int pageIndex)
	{
		anchor.GoToPage(pageIndex);
	}
	
	public void OnZoomChanged(BookmarkAnchor anchor)
	{
		
	}
	
	public void OnRotateChanged(BookmarkAnchor anchor)
	{
		
	}
	
	public void OnPrintRequested(BookmarkAnchor anchor)
	{
		
	}
	
	public void OnSaveRequested(BookmarkAnchor anchor)
	{
		
	}
	
	public string GetOverlayText(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
	public void OnOverlayHidden(BookmarkAnchor anchor)
	{
		
	}
	
	public void OnThumbnailsHidden(BookmarkAnchor anchor)
	{
		
	}
	
	public void JumpToPageNumber(BookmarkAnchor anchor,int pageIndex)
	{
		anchor.GoToPage(pageIndex);
	}
	
	public void OnBookmarkChanged(BookmarkAnchor anchor,string text)
	{
		
	}
	
	public void OpenSourceAtOffset(BookmarkAnchor anchor,PdfDocument document,int pageIndex)
	{
		// pageIndex is forwarded as the page to open, exactly as in the other document-opening
		// methods.
		anchor.LoadDocument(document,string.Empty,pageIndex);
	}
	
	public string GetBannerText(BookmarkAnchor anchor,string text)
	{
		return string.Empty;
	}
	
}
