/*
 * Exercises the PDF renderer and its viewer on a two-page PDF built in memory with iTextSharp,
 * opened from a file, from bytes and through a local HTTP listener, with and without a password.
 * Viewer tests assemble a minimal PDFViewer and add only the panels each test needs, load a
 * document, then step frames until rendering or searching finishes and read page indexes, textures
 * and labels back. Each test that makes a viewer destroys it at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Paroxe.PdfRenderer;
using Paroxe.PdfRenderer.Internal.Viewer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Itext = iTextSharp.text;
using ItextPdf = iTextSharp.text.pdf;

public class PdfTests
{
	// Page 1: a title and a link to page 2; page 2: the text searched for; one bookmark to page 2.
	static byte[] MakePdf(string password = null)
	{
		using (var ms = new MemoryStream())
		{
			var doc = new Itext.Document(Itext.PageSize.A4);
			var writer = ItextPdf.PdfWriter.GetInstance(doc, ms);
			// The user password is the one given, the owner password has ! appended, printing is
			// allowed, and encryption is 128-bit; opening the file then needs the user password.
			if (password != null)
				writer.SetEncryption(Encoding.ASCII.GetBytes(password), Encoding.ASCII.GetBytes(password + "!"), ItextPdf.PdfWriter.AllowPrinting, ItextPdf.PdfWriter.STRENGTH128BITS);
			doc.Open();
			var font = Itext.FontFactory.GetFont(Itext.FontFactory.HELVETICA, 24);
			doc.Add(new Itext.Paragraph("Dash camera report", font));
			var link = new Itext.Chunk("Jump to evidence", font);
			// The link and its target share the name evidence, which ties the page 1 text to the
			// page 2 destination.
			link.SetLocalGoto("evidence");
			doc.Add(new Itext.Paragraph(link));
			doc.NewPage();
			var target = new Itext.Chunk("Kangaroo crossing ahead", font);
			target.SetLocalDestination("evidence");
			doc.Add(new Itext.Paragraph(target));
			// iText counts pages from 1 here, so this entry reads back as page index 1, fitted to
			// the window.
			new ItextPdf.PdfOutline(writer.DirectContent.RootOutline, ItextPdf.PdfAction.GotoLocalPage(2, new ItextPdf.PdfDestination(ItextPdf.PdfDestination.FIT), writer), "Evidence");
			doc.Close();
			return ms.ToArray();
		}
	}

	static string WritePdf(byte[] bytes)
	{
		// A unique temp name keeps tests from writing over each other's files.
		string path = Path.Combine(Path.GetTempPath(), "pdftest-" + Guid.NewGuid() + ".pdf");
		File.WriteAllBytes(path, bytes);
		return path;
	}

	static PDFViewer MakeViewer()
	{
		// The viewer's transform is used as a RectTransform and given a 700 by 900 size so the
		// pages have room to lay out.
		var viewer = new GameObject("PDFViewer").AddComponent<PDFViewer>();
		((RectTransform)viewer.transform).sizeDelta = new Vector2(700, 900);
		// Only the internal component and its page container are wired; other panels stay unset
		// unless a test adds them.
		viewer.m_Internal = new GameObject("Internal").AddComponent<PDFViewerInternal>();
		viewer.m_Internal.transform.SetParent(viewer.transform, false);
		viewer.m_Internal.m_PageContainer = (RectTransform)new GameObject("Pages").transform;
		viewer.m_Internal.m_PageContainer.SetParent(viewer.transform, false);
		return viewer;
	}

	static void RunFramesUntil(Func<bool> done)
	{
		var until = DateTime.Now.AddSeconds(10);
		while (!done() && DateTime.Now < until)
			PlayerLoop.RunFrame();
	}

	/// <summary>
	/// Counts pixels darker than half in red, green and blue; more than 100 is taken as text having
	/// been drawn.
	/// </summary>
	static int InkPixels(Texture2D texture)
	{
		return texture.GetPixels32().Count(c => c.r < 128 && c.g < 128 && c.b < 128);
	}

	[Fact]
	public void OpensFromFileAndBytes_CountsSizesAndRendersPages()
	{
		string path = WritePdf(MakePdf());
		using (var fromFile = new PdfDocument(path))
		using (var fromBytes = new PdfDocument(File.ReadAllBytes(path), string.Empty))
		{
			Assert.True(fromFile.IsLoaded);
			Assert.True(fromBytes.IsLoaded);
			// The page count comes from the file-backed document and the page size from the
			// byte-backed one, so both sources are checked.
			Assert.Equal(2, fromFile.FetchPageCount());
			// A4 is 595 by 842 points.
			Assert.Equal(new Vector2(595, 842), fromBytes.PageSizeAt(1));
			using (PdfPage page = fromFile.OpenPage(0))
			{
				Texture2D texture = fromFile.Bookmarks.CreateArgbTextureFromPage(page);
				// The texture is as many pixels wide as the page is points wide.
				Assert.Equal(595, texture.width);
				Assert.True(InkPixels(texture) > 100);
			}

			// A document released through ReleaseDocument gives its library reference back.
			FieldInfo references = typeof(PdfLibrary).GetField("referenceCount", BindingFlags.NonPublic | BindingFlags.Static);
			// referenceCount is a private static field, so it is read by reflection before and
			// after the release.
			int held = (int)references.GetValue(null);
			new PdfDocument(File.ReadAllBytes(path), string.Empty).ReleaseDocument();
			Assert.Equal(held, (int)references.GetValue(null));
		}
	}

	[Fact]
	public void TextFromBytesSurvivesGcAndSearchFindsItOnPageTwo()
	{
		using (var doc = new PdfDocument(MakePdf()))
		{
			// PDFium reads the buffer while the document lives: a compacting GC must not move it.
			GC.Collect(2, GCCollectionMode.Forced, true, true);
			using (PdfPage page = doc.OpenPage(1))
			using (PdfTextPage text = page.GetTextPage())
			{
				Assert.Equal("Kangaroo crossing ahead", text.GetTextRangeB(0, text.GetCharCount()));
				Link hit = Assert.Single(text.SearchText("crossing"));
				// SourceId is the page index and TargetId the first matched character: Kangaroo
				// plus its space take 9 characters. Weight 8 is the length of crossing.
				Assert.Equal(1, hit.SourceId);
				Assert.Equal(9, hit.TargetId);
				Assert.Equal(8, hit.Weight);
				// With MATCH_CASE set, the upper-case query finds nothing.
				Assert.Empty(text.SearchText("CROSSING", PdfTextSearch.SearchFlags.MATCH_CASE));
			}
			using (PdfPage page = doc.OpenPage(0))
			using (PdfTextPage text = page.GetTextPage())
				Assert.Empty(text.SearchText("crossing"));
		}
	}

	[Fact]
	public void BookmarkAndLinkTakeTheViewerToPageTwo()
	{
		PDFViewer viewer = MakeViewer();
		viewer.LoadDocument(new PdfDocument(MakePdf()), string.Empty, 0);
		PdfDocument doc = viewer.Document;

		// Single fails unless the root bookmark has exactly one child.
		PdfBookmark bookmark = doc.GetRootBookmark().IterateChildren().Single();
		Assert.Equal("Evidence", bookmark.ReadTitle());
		Assert.Equal(1, bookmark.GetDestinationFromDocument().PageIndex);
		// Following the bookmark moves the viewer to page index 1.
		LinkDispatcher.RouteToPrimaryHandler(viewer, bookmark);
		Assert.Equal(1, viewer.CurrentPageIndex);

		viewer.GoToPage(0);
		Assert.Equal(0, viewer.CurrentPageIndex);
		PdfPage page = doc.OpenPage(0);
		Rect word;
		using (PdfTextPage text = page.GetTextPage())
			word = text.GetCharTightRect(text.SearchText("evidence")[0].TargetId);
		// The probe point is half the box width right of x and half its height below y, inside the
		// character.
		PdfLink link = page.FindLinkAtPoint(new Vector2(word.x + word.width / 2, word.y - word.height / 2));
		Assert.NotNull(link);
		LinkDispatcher.RouteToSecondaryHandler(viewer, link);
		Assert.Equal(1, viewer.CurrentPageIndex);
		UnityEngine.Object.DestroyImmediate(viewer.gameObject);
	}

	[Fact]
	public void ViewerLoadsReportFromPersistentDataAndMovesPages()
	{
		// The file is written to persistent data before the viewer loads, because LoadDocument(0)
		// takes it from there.
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "report.pdf"), MakePdf());
		PDFViewer viewer = MakeViewer();
		viewer.LoadDocument(0);
		Assert.True(viewer.IsLoaded);
		// One child per page of the two-page document.
		Assert.Equal(2, viewer.m_Internal.m_PageContainer.childCount);
		var firstPage = viewer.m_Internal.m_PageContainer.GetChild(0).GetComponent<RawImage>();
		Assert.True(InkPixels((Texture2D)firstPage.texture) > 100);

		viewer.GoToPage(1);
		PlayerLoop.RunFrame();
		Assert.Equal(1, viewer.CurrentPageIndex);
		var secondPage = viewer.m_Internal.m_PageContainer.GetChild(1).GetComponent<RawImage>();
		Assert.NotNull(secondPage.texture);

		// An index past the last page leaves the viewer on page index 1.
		viewer.GoToPage(5);
		Assert.Equal(1, viewer.CurrentPageIndex);
		UnityEngine.Object.DestroyImmediate(viewer.gameObject);
	}

	[Fact]
	public void SearchPanelFindsTextAndViewerShowsItsPage()
	{
		PDFViewer viewer = MakeViewer();
		var panelObject = new GameObject("SearchPanel");
		panelObject.transform.SetParent(viewer.transform, false);
		var panel = panelObject.AddComponent<PDFSearchPanel>();
		panel.m_InputField = new GameObject("Input").AddComponent<InputField>();
		panel.m_TotalResultText = new GameObject("Total").AddComponent<Text>();
		panel.m_ValidatorImage = new GameObject("Validator").AddComponent<Image>();
		panel.m_ContentPanel = (RectTransform)new GameObject("Content").transform;
		// The search panel is registered with the viewer's internal part, and the button sits
		// under the viewer.
		viewer.m_Internal.m_SearchPanel = (RectTransform)panelObject.transform;
		var button = new GameObject("SearchButton").AddComponent<PDFViewerSearchButton>();
		button.transform.SetParent(viewer.transform, false);

		viewer.LoadDocument(new PdfDocument(MakePdf()), string.Empty, 0);
		panel.m_InputField.text = "kangaroo";
		button.OnClick();
		// The search runs over frames, so frames are stepped until the count reads 1 of 1.
		RunFramesUntil(() => panel.m_TotalResultText.text == "1 of 1");

		Assert.Equal("1 of 1", panel.m_TotalResultText.text);
		Assert.Equal(1, viewer.CurrentPageIndex);
		var shown = (Texture2D)viewer.m_Internal.m_PageContainer.GetChild(1).GetComponent<RawImage>().texture;
		// The match is tinted: some pixel of the page is strongly red and green with less blue.
		Assert.Contains(shown.GetPixels32(), c => c.r > 200 && c.g > 180 && c.b < 160);
		UnityEngine.Object.DestroyImmediate(viewer.gameObject);
	}

	[Fact]
	public void LeftPanelThumbnailsRenderAndFollowTheCurrentPage()
	{
		PDFViewer viewer = MakeViewer();
		var panel = new GameObject("LeftPanel").AddComponent<PDFViewerLeftPanel>();
		panel.transform.SetParent(viewer.transform, false);
		viewer.m_Internal.m_LeftPanel = panel;
		var strip = new GameObject("Thumbnails");
		// The strip stays inactive while its fields are set, since Unity runs Awake and OnEnable
		// for components on an inactive object only when it is activated.
		strip.SetActive(false);
		strip.transform.SetParent(panel.transform, false);
		panel.m_Thumbnails = strip.AddComponent<PDFThumbnailsViewer>();
		panel.m_Thumbnails.m_ThumbnailsContainer = (RectTransform)new GameObject("Items").transform;
		panel.m_Thumbnails.m_ThumbnailsContainer.SetParent(strip.transform, false);
		// The first item is the template; Skip(1) later drops it and keeps the copies.
		var template = new GameObject("Item").AddComponent<PDFThumbnailItem>();
		template.transform.SetParent(panel.m_Thumbnails.m_ThumbnailsContainer, false);
		template.m_Highlighted = new GameObject("Highlight").AddComponent<Image>();
		template.m_Highlighted.transform.SetParent(template.transform, false);
		template.m_PageIndexLabel = new GameObject("Label").AddComponent<Text>();
		template.m_PageIndexLabel.transform.SetParent(template.transform, false);
		template.m_PageThumbnailRawImage = new GameObject("Image").AddComponent<RawImage>();
		template.m_PageThumbnailRawImage.transform.SetParent(template.transform, false);
		panel.m_Thumbnails.m_ThumbnailItemPrefab = template;
		strip.SetActive(true);

		viewer.LoadDocument(new PdfDocument(MakePdf()), string.Empty, 0);
		// Four frames give the thumbnails time to be created and rendered.
		for (int i = 0; i < 4; i++)
			PlayerLoop.RunFrame();
		var items = panel.m_Thumbnails.m_ThumbnailsContainer.GetComponentsInChildren<PDFThumbnailItem>(true).Skip(1).ToArray();
		Assert.Equal(new[] { "1", "2" }, items.Select(item => item.m_PageIndexLabel.text));
		// The thumbnail of the second page is 148 pixels wide.
		Assert.Equal(148, items[1].m_PageThumbnailRawImage.texture.width);
		Assert.True(items[0].m_Highlighted.gameObject.activeSelf);

		// Clicking the second thumbnail moves both the viewer and the highlight to page index 1.
		items[1].OnThumbnailClicked();
		Assert.Equal(1, viewer.CurrentPageIndex);
		Assert.False(items[0].m_Highlighted.gameObject.activeSelf);
		Assert.True(items[1].m_Highlighted.gameObject.activeSelf);
		UnityEngine.Object.DestroyImmediate(viewer.gameObject);
	}

	[Fact]
	public void ViewerLoadsFromWebAfterTheLibraryWasReleased()
	{
		// Finalizers of earlier documents run first, and one more document is opened and disposed,
		// so the web load below starts after the library's references were given back.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		new PdfDocument(MakePdf()).Dispose();

		byte[] pdf = MakePdf();
		var listener = new System.Net.HttpListener();
		// The port is picked at random between 20000 and 59999, and one BeginGetContext serves a
		// single request.
		int port = new System.Random().Next(20000, 60000);
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		listener.BeginGetContext(result =>
		{
			var context = listener.EndGetContext(result);
			context.Response.OutputStream.Write(pdf, 0, pdf.Length);
			context.Response.Close();
		}, null);

		PDFViewer viewer = MakeViewer();
		// The last argument asks for page index 1 once the document has loaded.
		viewer.LoadDocumentFromWeb("http://127.0.0.1:" + port + "/report.pdf", string.Empty, 1);
		RunFramesUntil(() => viewer.IsLoaded);
		// The listener stops once the viewer reports it loaded, or after the 10-second limit.
		listener.Stop();

		Assert.True(viewer.IsLoaded);
		Assert.Equal(1, viewer.CurrentPageIndex);
		UnityEngine.Object.DestroyImmediate(viewer.gameObject);
	}

	[Fact]
	public void WrongPasswordOrMissingFileEndInTheLibraryError()
	{
		byte[] locked = MakePdf("secret");
		using (var doc = new PdfDocument(locked, "wrong"))
		{
			Assert.False(doc.IsLoaded);
			// The status after the failed load is the password error.
			Assert.Equal(PdfLibrary.ErrorCode.ErrPassword, PdfLibrary.GetStatusAfter1());
		}
		using (var doc = new PdfDocument(locked, "secret"))
			Assert.Equal(2, doc.FetchPageCount());

		PDFViewer viewer = MakeViewer();
		viewer.LoadDocument(new PdfDocument(locked, "wrong"), "wrong", 0);
		Assert.False(viewer.IsLoaded);
		// A missing file throws instead of just leaving the viewer unloaded.
		Assert.Throws<FileNotFoundException>(() => viewer.LoadDocumentWithFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf"), string.Empty, 0));
		UnityEngine.Object.DestroyImmediate(viewer.gameObject);
	}
}
