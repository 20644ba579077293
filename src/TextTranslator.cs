/*
 * Loads a translation table from the "trans" text resource into a static dictionary that maps keys
 * to strings, using the language saved under "LangType". Lookups return the stored string for a
 * key, or the key itself if it is missing. The Apply methods run these lookups over every Text
 * component under a root, inactive ones included, so LoadLanguageStrings must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTranslator
{
	public static void ApplyEscapedNewlineTranslation(GameObject root)
	{
		Text[] componentsInChildren = root.GetComponentsInChildren<Text>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].text = TextTranslator.TranslateEscapedNewline(componentsInChildren[i].text);
		}
	}

	public static string TranslateNewlineToComma(string key)
	{
		string result = string.Empty;
		if (TextTranslator.translations.TryGetValue(key, out result))
		{
			return result.Replace("\n", ", ");
		}
		return key;
	}

	public static void LoadLanguageStrings()
	{
		string text = AppUtilities.LoadTextResource("trans");
		// Commas and newlines both end a field, so each row's fields run on flat across the whole
		// array.
		string[] array = text.Split(new string[]
		{
			",",
			"\n"
		}, StringSplitOptions.RemoveEmptyEntries);
		TextTranslator.translations.Clear();
		Language language = (Language)PlayerPrefs.GetInt("LangType", 0);
		// Each row is seven fields: the key, then Korean, Japanese, Chinese, Taiwan, English and
		// French. For example, English reads field i+5.
		for (int i = 0; i < array.Length; i += 7)
		{
			try
			{
				if (language == Language.English)
				{
					TextTranslator.translations.Add(array[i], array[i + 1 + 4]);
				}
				else if (language == Language.French)
				{
					TextTranslator.translations.Add(array[i], array[i + 1 + 5]);
				}
				else if (language == Language.Korean)
				{
					TextTranslator.translations.Add(array[i], array[i + 1]);
				}
				else if (language == Language.Japanese)
				{
					TextTranslator.translations.Add(array[i], array[i + 1 + 1]);
				}
				else if (language == Language.Chinese)
				{
					TextTranslator.translations.Add(array[i], array[i + 1 + 2]);
				}
				else if (language == Language.Taiwan)
				{
					TextTranslator.translations.Add(array[i], array[i + 1 + 3]);
				}
			}
			catch
			{
				// A duplicate key or a short final row throws here, so that row is logged and
				// skipped.
				Debug.LogError("TLang.Load() " + array[i]);
			}
		}
	}

	public static void ApplyNewlineAllTranslation(GameObject root)
	{
		Text[] componentsInChildren = root.GetComponentsInChildren<Text>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].text = TextTranslator.TranslateNewlineToComma(componentsInChildren[i].text);
		}
	}

	public static string TranslateEscapedNewline(string key)
	{
		string result = string.Empty;
		if (TextTranslator.translations.TryGetValue(key, out result))
		{
			return result.Replace("\\n", "\n");
		}
		return key;
	}

	private static Dictionary<string, string> translations = new Dictionary<string, string>();
}
