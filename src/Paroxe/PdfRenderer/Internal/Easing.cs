namespace Paroxe.PdfRenderer.Internal
{
	public static class Easing
	{
		/// <summary>
		/// Cubic ease-out: time t of duration d, from b by change c.
		/// </summary>
		public static float EaseOutCubic(float t, float b, float c, float d)
		{
			t = t / d - 1f;
			return c * (t * t * t + 1f) + b;
		}
	}
}
