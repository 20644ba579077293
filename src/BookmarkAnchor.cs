/// <summary>
/// What a bookmark or link action can drive: the viewer showing the document. PDFViewer is the
/// implementation; handlers receive it so they can move pages or open another document.
/// </summary>
public interface BookmarkAnchor
{
	bool AllowOpenUrl { get; }

	DocumentHandlerBase BookmarksActionHandler { get; }

	DocumentHandlerBase LinksActionHandler { get; }

	void GoToPage(int pageIndex);

	void LoadDocument(PdfDocument document, string password, int pageIndex);

	void LoadDocumentWithFile(string filePath, string password, int pageIndex);

	void LoadDocumentFromWeb(string url, string password, int pageIndex);
}
