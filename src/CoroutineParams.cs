using System;

/// <summary>
/// State of a pending promise, keyed by _promiseId ("{guid}") and filled in by PDFJS_Library.
/// </summary>
public class CoroutineParams
{
	public string _promiseId = "{" + Guid.NewGuid().ToString() + "}";
	public string result;
	public bool isDone;
	public bool isResolved;
	public bool isFailed;
	public float progress;
}
