namespace Paroxe.PdfRenderer.Examples
{
	/// <summary>
	/// Holds the PDF bytes the render-to-texture example opens. Nothing ships here: whoever sets up
	/// the example assigns the bytes; left null, the example renders nothing.
	/// </summary>
	public static class PDFBytesSupplierExample
	{
		public static byte[] PDFSampleByteArray;
	}
}
