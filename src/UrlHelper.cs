/// <summary>
/// Extracts BaseURL element texts from a manifest string and decodes URL-escaped text. UrlDecode
/// scans the input once, turning %XX, %uXXXX and '+' escapes into bytes via AppendChar and
/// ParseHex, then converts the collected bytes with the given encoding, UTF-8 when none is given.
/// </summary>
internal static class UrlHelper {
	public static System.Collections.Generic.IEnumerable<string> ExtractBaseUrls(string manifest) {
		System.Collections.Generic.IEnumerable<string> enumerable;
		string openingTag = "<BaseURL>";
		string closingTag = "</BaseURL>";
		int start = manifest.IndexOf(openingTag);
		if (start != -1) {
			// Splitting from the first tag makes each segment start with a URL, so
			// "<BaseURL>a</BaseURL><BaseURL>b</BaseURL>" yields "a" and "b".
			enumerable = System.Linq.Enumerable.Select(source: manifest.Substring(start).Split(new string[1] { openingTag }, System.StringSplitOptions.RemoveEmptyEntries), selector: (string segment) => segment.Substring(0, segment.IndexOf(closingTag)));
		} else {
			throw new System.NotSupportedException();
		}
		return enumerable;
	}

	public static string UrlDecode(string text) {
		return UrlDecode(text, System.Text.Encoding.UTF8);
	}

	public static string UrlDecode(string text, System.Text.Encoding encoding) {
		if (text == null) {
			return null;
		}
		// Text with no escape characters is returned as is, skipping the byte round trip.
		if (text.IndexOf('%') == -1 && text.IndexOf('+') == -1) {
			return text;
		}
		if ((object)encoding == null) {
			encoding = System.Text.Encoding.UTF8;
		}
		long len = text.Length;
		System.Collections.Generic.List<byte> buffer = new System.Collections.Generic.List<byte>();
		char c;
		int code;
		for (int i = 0; i < len; i++) {
			c = text[i];
			// A percent needs two following characters, not a second percent; otherwise it is kept
			// literally.
			if (c == '%' && i + 2 < len && text[i + 1] != '%') {
				// For %u0041, four hex digits give char 0x41, and i skips the five characters
				// after the percent.
				if (text[i + 1] == 'u' && i + 5 < len) {
					code = ParseHex(text, i + 2, 4);
					if (code != -1) {
						AppendChar(buffer, (char)code, encoding);
						i += 5;
					} else {
						AppendChar(buffer, '%', encoding);
					}
					continue;
				}
				// Invalid hex keeps the percent as a literal character.
				code = ParseHex(text, i + 1, 2);
				if (code != -1) {
					AppendChar(buffer, (char)code, encoding);
					i += 2;
				} else {
					AppendChar(buffer, '%', encoding);
				}
			} else if (c == '+') {
				AppendChar(buffer, ' ', encoding);
			} else {
				AppendChar(buffer, c, encoding);
			}
		}
		byte[] bytes = buffer.ToArray();
		buffer.Clear();
		buffer = null;
		return encoding.GetString(bytes);
	}

	private static void AppendChar(System.Collections.IList buffer, char ch, System.Text.Encoding encoding) {
		// Characters up to U+00FF are stored as a single byte; higher ones are encoded with the
		// target encoding.
		if (ch > 'ÿ') {
			byte[] bytes = encoding.GetBytes(new char[1] { ch });
			for (int i = 0; i < bytes.Length; i++) {
				byte value = bytes[i];
				buffer.Add(value);
			}
		} else {
			buffer.Add((byte)ch);
		}
	}

	private static int ParseHex(string text, int offset, int length) {
		int result = 0;
		int end = length + offset;
		int i;
		for (i = offset; i < end; i++) {
			char c = text[i];
			if (c > '\u007f') {
				break;
			}
			int digit = HexValue((byte)c);
			if (digit == -1) {
				break;
			}
			result = (result << 4) + digit;
		}
		if (i >= end) {
			return result;
		}
		return -1;
	}

	private static int HexValue(byte value) {
		char c = (char)value;
		if (c >= '0' && c <= '9') {
			return c - 48;
		}
		if (c >= 'a' && c <= 'f') {
			return c - 97 + 10;
		}
		if (c >= 'A' && c <= 'F') {
			return c - 65 + 10;
		}
		return -1;
	}
}
