/*
 * Turns a bookmark or link activation into a call on a document handler. The two Route methods
 * take the handler stored on the anchor and send a direct destination straight to HandleGoTo.
 * Otherwise they pass the element's action to DispatchLinkAction, which switches on the action
 * kind. For a remote target it checks and opens the other PDF before calling back.
 */
using System;
using UnityEngine;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class LinkDispatcher
{
	public static void DispatchLinkAction(DocumentHandlerBase handler, BookmarkAnchor anchor, PdfAction action)
	{
		bool flag = action != null;
		if (flag)
		{
			switch (action.GetCachedKind())
			{
			// Unsupported, and any kind without a case, ends the call with no handler invoked.
			case PdfAction.ActionKind.Unsupported:
				break;
			case PdfAction.ActionKind.GoTo:
			{
				PdfDestination pdfdest = action.FindDestinationAt();
				handler.HandleGoTo(anchor, pdfdest.PageIndex);
				break;
			}
			// The handler supplies both the path and the password. If the file does not exist, or
			// the opened document does not report IsLoaded, the handler gets the unresolved path
			// instead. A loaded document is handed to the handler and is not disposed here.
			case PdfAction.ActionKind.RemoteGoTo:
			{
				string text = handler.ResolveRemotePath(anchor, action.ReadFileFull());
				bool flag2 = File.Exists(text);
				if (flag2)
				{
					string password = handler.ResolveRemotePassword(anchor, text);
					PdfDocument document = new PdfDocument(text, password);
					bool isLoaded = document.IsLoaded;
					if (isLoaded)
					{
						handler.HandleRemoteGoToResolved(anchor, document, action.FindDestinationAt().PageIndex);
					}
					else
					{
						handler.HandleRemoteGoToUnresolved(anchor, text);
					}
				}
				else
				{
					handler.HandleRemoteGoToUnresolved(anchor, text);
				}
				break;
			}
			case PdfAction.ActionKind.Uri:
				handler.HandleUri(anchor, action.ReadUriFull());
				break;
			case PdfAction.ActionKind.Launch:
				handler.HandleLaunch(anchor, action.ReadFileFull());
				break;
			}
		}
	}

	public static void RouteToPrimaryHandler(BookmarkAnchor anchor, PdfBookmark bookmark)
	{
		bool flag = anchor.BookmarksActionHandler != null;
		if (flag)
		{
			// A destination takes precedence: the bookmark's action is read only when it has no
			// destination, and a null handler skips both.
			PdfDestination pdfdest = bookmark.GetDestinationFromDocument();
			bool flag2 = pdfdest != null;
			if (flag2)
			{
				anchor.BookmarksActionHandler.HandleGoTo(anchor, pdfdest.PageIndex);
			}
			else
			{
				PdfAction action = bookmark.GetActionItem();
				bool flag3 = action != null;
				if (flag3)
				{
					LinkDispatcher.DispatchLinkAction(anchor.BookmarksActionHandler, anchor, action);
				}
			}
		}
	}

	public static void RouteToSecondaryHandler(BookmarkAnchor anchor, PdfLink link)
	{
		bool flag = anchor.LinksActionHandler != null;
		if (flag)
		{
			PdfDestination pdfdest = link.GetDestination();
			bool flag2 = pdfdest != null;
			if (flag2)
			{
				anchor.LinksActionHandler.HandleGoTo(anchor, pdfdest.PageIndex);
			}
			else
			{
				PdfAction action = link.GetNextAction();
				bool flag3 = action != null;
				if (flag3)
				{
					LinkDispatcher.DispatchLinkAction(anchor.LinksActionHandler, anchor, action);
				}
			}
		}
	}
}
