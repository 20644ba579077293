/*
 * Loads a PDF from a web address, fetches page 0, renders it to a texture at its own size and
 * shows it in a UI image, all inside one Unity coroutine. Each step polls its PanelModel until
 * Active, then ends the coroutine if Enabled is false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer.Examples
{
    public class WebGL_API_Usage : MonoBehaviour
    {
        public RawImage          m_RawImage;

		IEnumerator Start()
        {
			Debug.Log("WebGLTest: ");

			PanelModel<PdfDocument> documentPromise = PdfDocument.LoadFromUrlAsync("https://crossorigin.me/http://www.pdf995.com/samples/pdf.pdf");
			// Yielding null resumes this loop once per frame, so the wait does not block the main
			// thread.
			while (!documentPromise.Active)
				yield return null;

			if (!documentPromise.Enabled)
			{
				Debug.Log("Fail: documentPromise");
				yield break;
			}

			Debug.Log("Success: documentPromise");
			PdfDocument pdfDocument = documentPromise.Value;

			PanelModel<PdfPage> pagePromise = pdfDocument.FetchPageAsync(0);
			while (!pagePromise.Active)
				yield return null;

			if (!pagePromise.Enabled)
			{
				Debug.Log("Fail: pagePromise");
				yield break;
			}

			Debug.Log("Success: pagePromise");
			PdfPage page = pagePromise.Value;

			// The texture size is the page size at scale 1 cast to int, so 612.5 by 792 becomes
			// 612 by 792.
			PanelModel<Texture2D> renderPromise = PdfRenderer2.RenderSizedTextureResult(page, (int)page.GetPageSizeCached(1f).x, (int)page.GetPageSizeCached(1f).y);
			while (!renderPromise.Active)
				yield return null;

			if (!renderPromise.Enabled)
			{
				Debug.Log("Fail: pagePromise");
				yield break;
			}

			Texture2D texture = renderPromise.Value;

			// Maximize texture size.
			(m_RawImage.transform as RectTransform).sizeDelta = new Vector2(texture.width, texture.height);

			m_RawImage.texture = texture;

			yield return new WaitForSeconds(2.5f);
		}
    }
}
