/*
 * Unity coroutine that loads a web PDF into the viewer, waits for it, logs page count, first-page
 * size, character count and search hits, then loads an asset.
 */
using UnityEngine;
using System.Collections;
using Paroxe.PdfRenderer;

namespace Paroxe.PdfRenderer.Examples
{
  public class PDFViewer_API_Usage : MonoBehaviour
  {
    public PDFViewer m_Viewer;
    public PDFAsset m_PDFAsset;

    private IEnumerator Start()
    {
      Debug.Log(Application.persistentDataPath);
      m_Viewer.gameObject.SetActive(true);
      m_Viewer.LoadDocumentFromWeb("http://www.pdf995.com/samples/pdf.pdf", string.Empty, 0);
      // Checks once per frame, so CurrentDocument is read only after IsLoaded turns true.
      while (!m_Viewer.IsLoaded)
        yield return null;

      var document = m_Viewer.CurrentDocument;
      Debug.Log("Page count: " + document.FetchPageCount());
      var page = document.OpenPage(0);
      Debug.Log("First Page Size: " + page.GetPageSizeCached(1));
      var textPage = page.RetrieveTextPage();
      Debug.Log("First Page Chars Count: " + textPage.GetCharCount());
      var results = textPage.SearchText("the", PdfTextSearch.SearchFlags.NONE, 0);
      Debug.Log("Search Results Count: " + results.Count);
      // After two seconds, the asset below replaces the web document.
      yield return new WaitForSeconds(2);

      m_Viewer.LoadDocumentFromAsset(m_PDFAsset, 0);
    }
  }
}
