/// <summary>
/// A stream link of a video page and whether its signature is still scrambled.
/// </summary>
public struct ConfigItem
{
	public string Uri;

	public bool IsEncrypted;

	public ConfigItem(string uri, bool encrypted)
	{
		Uri = uri;
		IsEncrypted = encrypted;
	}
}
