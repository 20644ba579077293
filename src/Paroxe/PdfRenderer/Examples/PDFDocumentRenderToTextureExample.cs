/*
 * Loads a PDF from an in-memory byte array at startup, renders one page into a 1024x1024 texture
 * and sets it as this object's MeshRenderer main texture.
 */
using UnityEngine;

namespace Paroxe.PdfRenderer.Examples
{
    public class PDFDocumentRenderToTextureExample : MonoBehaviour
    {
        public int m_Page;

        void Start()
        {
			PdfDocument document = new PdfDocument(PDFBytesSupplierExample.PDFSampleByteArray, string.Empty);

			if (document.IsLoaded) {
				int pageCount = document.FetchPageCount();
				PdfRenderer2 renderer = new PdfRenderer2();
				// The modulo wraps the page index into range, so m_Page 5 with 3 pages opens page
				// 2.
				var tmpTexture = (renderer.CreateArgbTextureSized( document.OpenPage(m_Page % pageCount) , 1024,  1024 ));
				tmpTexture.filterMode = FilterMode.Bilinear;
				tmpTexture.anisoLevel = 8;
				GetComponent<MeshRenderer>().material.mainTexture = tmpTexture ;
			}
		}
    }
}
