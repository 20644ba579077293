/// <summary>
/// Text scanning helper of the JSON key reader.
/// </summary>
internal static class JsonTextScanner
{
	/// <summary>
	/// Returns the first position at or after pos that is not white space (or the text's length).
	/// </summary>
	public static int SkipWhitespace(string text, int pos)
	{
		while (pos < text.Length && char.IsWhiteSpace(text[pos]))
		{
			pos++;
		}
		return pos;
	}
}
