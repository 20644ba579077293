using System.Collections.Generic;

/// <summary>
/// Supplies the coloured rectangles (in page coordinates) blended over a page when it is rendered.
/// </summary>
public interface ColoredRectProvider
{
	IList<ColoredRect> GetBackgroundColoredRectList(PdfPage page);
}
