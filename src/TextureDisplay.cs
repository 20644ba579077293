/*
 * Shows a texture on the target object's RawImage, adding that component if absent, and matches
 * the aspect fitter to the texture's width-to-height ratio. Without a texture it falls back to the
 * viewer's CMDMKCFGJLG texture, or clears the image to the viewer's FNABENCCIAE color.
 */
using Paroxe.PdfRenderer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TextureDisplay
{
	public AspectRatioFitter aspectRatioFitter;

	public int spareIndex;

	public GameObject targetObject;

	Texture2D storedTexture;

	public PDFViewer pdfViewer;

	public Texture2D Texture
	{
		get
		{
			return storedTexture;
		}
		set
		{
			storedTexture = value;
			RawImage rawImage = targetObject.GetComponent<RawImage>();
			if (rawImage == null)
			{
				rawImage = targetObject.gameObject.AddComponent<RawImage>();
			}
			if (value != null)
			{
				rawImage.texture = value;
				rawImage.uvRect = new Rect(0f, 0f, 1f, 1f);
				rawImage.color = Color.white;
			}
			else if (pdfViewer.CMDMKCFGJLG != null)
			{
				rawImage.texture = pdfViewer.CMDMKCFGJLG;
				RectTransform rectTransform = (RectTransform)rawImage.transform;
				// UVs scale with rect size over texture size; for example, a 512x256 rect over a
				// 128x128 texture gives a 4x2 UV rect.
				rawImage.uvRect = new Rect(0f, 0f, rectTransform.sizeDelta.x / (float)rawImage.texture.width, rectTransform.sizeDelta.y / (float)rawImage.texture.height);
			}
			else
			{
				rawImage.texture = null;
				rawImage.color = pdfViewer.FNABENCCIAE;
			}
			// The ratio comes from the assigned texture, so fallback cases leave the fitter
			// unchanged.
			if (aspectRatioFitter != null && value != null)
			{
				aspectRatioFitter.aspectRatio = (float)value.width / (float)value.height;
			}
		}
	}

	public void ReapplyLayout16()
	{
		// Re-runs the setter so the image and fitter are rebuilt from the stored texture.
		Texture = storedTexture;
	}
}
