/// <summary>
/// Sample kind of a PixelBuffer (signed 16-bit native-endian sound, or image data).
/// </summary>
public enum ElementKind
{
	S16N,
	Image3
}
