/// <summary>
/// UI language kept in PlayerPrefs "LangType"; the order is the column order of the trans table.
/// </summary>
public enum Language
{
    Korean,
    Japanese,
    Chinese,
    Taiwan,
    English,
    French
}
