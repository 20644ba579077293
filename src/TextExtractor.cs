/// <summary>
/// Returns the quoted string value after the first occurrence of the key followed by a colon, or an
/// empty string when none exists.
/// </summary>
internal static class TextExtractor {
	public static string ReadJsonString(string key, string json) {
		string text = '"' + key + '"';
		int startIndex = 0;
		while (true) {
			startIndex = json.IndexOf(text, startIndex);
			if (startIndex == -1) {
				return string.Empty;
			}
			int pos = (startIndex += text.Length);
			pos = JsonTextScanner.SkipWhitespace(json, pos);
			// Matches not used as keys resume the search after them.
			if (json[pos++] != ':') {
				continue;
			}
			pos = JsonTextScanner.SkipWhitespace(json, pos);
			if (json[pos++] != '"') {
				continue;
			}
			int end = pos;
			while (json[end] != '"') {
				end++;
			}
			return json.Substring(pos, end - pos);
		}
	}
}
