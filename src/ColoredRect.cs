using UnityEngine;

/// <summary>
/// A rectangle in page coordinates and the colour drawn over it.
/// </summary>
public struct ColoredRect
{
	public Color color;
	public Rect rect;

	public ColoredRect(Rect rect, Color color)
	{
		this.rect = rect;
		this.color = color;
	}
}
