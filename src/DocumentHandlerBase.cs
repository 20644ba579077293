/// <summary>
/// Handles the actions of bookmarks and links, as routed by LinkDispatcher.
/// </summary>
public interface DocumentHandlerBase
{
	void HandleGoTo(BookmarkAnchor anchor, int pageIndex);

	string ResolveRemotePath(BookmarkAnchor anchor, string path);

	string ResolveRemotePassword(BookmarkAnchor anchor, string path);

	void HandleRemoteGoToResolved(BookmarkAnchor anchor, PdfDocument document, int pageIndex);

	void HandleRemoteGoToUnresolved(BookmarkAnchor anchor, string path);

	void HandleUri(BookmarkAnchor anchor, string uri);

	void HandleLaunch(BookmarkAnchor anchor, string path);
}
