/*
 * Tracks a half-open index window [Start, End) and works out which indices enter or leave when one
 * window is replaced by another. RefreshTexturesDirectWrite uses both difference lists: it
 * detaches textures from leaving indices into a pool, then fills each entering index with a
 * same-sized pooled texture or a newly created one, and finally destroys the pooled textures left
 * unused.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class IndexRange : IEquatable<IndexRange>
{
	/// <summary>
	/// -1 marks an unset bound. IsValid needs both bounds set, and Length is 0 otherwise.
	/// </summary>
	public int Start = -1;
	public int End = -1;

	public bool IsValid
	{
		get { return Start != -1 && End != -1; }
	}

	public int Length
	{
		get { return IsValid ? End - Start : 0; }
	}

	public override int GetHashCode()
	{
		return (Start + End).GetHashCode();
	}

	public bool Equals(IndexRange other)
	{
		if (ReferenceEquals(other, null))
			return false;
		if (GetType() != other.GetType())
			return false;
		return other.Start == Start && other.End == End;
	}

	public bool ContainsIndex(int index)
	{
		if (!IsValid)
			return false;
		// End is exclusive, so range 2..5 contains 2, 3 and 4.
		return index >= Start && index < End;
	}

	public static int[] ListIndicesOnlyInSecondNotFirst(IndexRange source, IndexRange output)
	{
		List<int> fromCache = new List<int>();
		// With no valid source, every output index counts as new.
		if (!source.IsValid)
		{
			for (int i = output.Start; i < output.End; i++)
				fromCache.Add(i);
			return fromCache.ToArray();
		}
		// Flags are sized to the larger End: output indices are set, then source indices are
		// cleared. For source 2..5 and output 4..7 the result is 5, 6.
		bool[] list = new bool[Math.Max(source.End, output.End)];
		for (int i = output.Start; i < output.End; i++)
			list[i] = true;

		for (int i = source.Start; i < source.End; i++)
			list[i] = false;

		for (int i = 0; i < list.Length; i ++)
		{
			if (list[i])
				fromCache.Add(i);
		}

		return fromCache.ToArray();
	}

	public static int[] ListIndicesOnlyInFirst(IndexRange source, IndexRange output)
	{
		List<int> fromCache = new List<int>();
		if (!source.IsValid)
			return fromCache.ToArray();
		// Mirrors the method above with the roles swapped, so the same ranges yield 2, 3.
		bool[] list = new bool[Math.Max(source.End, output.End)];
		for (int i = source.Start; i < source.End; i++)
			list[i] = true;
		for (int i = output.Start; i < output.End; i++)
			list[i] = false;
		for (int i = 0; i < list.Length; i++)
		{
			if (list[i])
				fromCache.Add(i);
		}

		return fromCache.ToArray();
	}

	public static void RefreshTexturesDirectWrite(IndexRange source, IndexRange output, PdfDocument renderHelper, TextureDisplay[] _imageDatas, PdfRenderer2.RenderSettings _renderSettings, float scale, ColoredRectProvider _renderer, Vector2[] intVector)
	{
		int[] add = ListIndicesOnlyInSecondNotFirst(source, output);
		int[] remove = ListIndicesOnlyInFirst(source, output);
		// Textures detached from leaving indices are pooled here for reuse.
		List<Texture2D> remove2RAM = new List<Texture2D>();
		for (int i = 0; i < remove.Length; i++)
		{
			Texture2D texture2D = _imageDatas [remove [i]].Texture;
			if (texture2D != null)
			{
				remove2RAM.Add(texture2D);
				_imageDatas [remove [i]].Texture = null;
			}
		}

		for (int i = 0; i < add.Length; i ++)
		{
			int width = (int)(intVector [add [i]].x * scale);
			int height = (int)(intVector [add [i]].y * scale);

			Texture2D texture2D = null;
			foreach (var remove2 in remove2RAM)
			{
				// Only an exact width and height match is reused, and the first match wins.
				if (remove2.width == width && remove2.height == height)
				{
					texture2D = remove2;
					break;
				}
			}
			if (texture2D != null)
			{
				remove2RAM.Remove(texture2D);
				renderHelper.Bookmarks.DrawPageIntoTextureFull(renderHelper.OpenPage(add [i]), texture2D, _renderer, _renderSettings);
			}
			else
			{
				texture2D = renderHelper.Bookmarks.CreateArgbTexture(renderHelper.OpenPage(add [i]), width, height, _renderer, _renderSettings);
			}
			_imageDatas [add [i]].Texture = texture2D;
		}
		// Pooled textures that no entering index took are destroyed and unloaded.
		foreach (var remove2 in remove2RAM)
		{
			GameObject.DestroyImmediate(remove2);
			Resources.UnloadAsset(remove2);
		}

		remove2RAM.Clear();
		remove2RAM.TrimExcess();
	}
}
