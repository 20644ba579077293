/*
 * Wraps a native text search over one PDF text page. The constructor copies the search bytes into
 * unmanaged memory, starts a search on the page's handle and keeps the returned search handle,
 * which every other member shares. Each NextMatch* and PreviousMatch* method steps that handle
 * once and reports the position as a Link. The Matches* methods all delegate to MatchesLazy, and
 * the Collect* methods copy such a sequence into a list. Because all of them move the same native
 * cursor, calls interleave, so a match consumed by one method is skipped by the next. The Dispose
 * and Close* methods route to release routines that close the handle under PdfLibrary.SyncRoot,
 * drop a library reference and set the disposed flag, so only the first release of an instance
 * does any work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
public class PdfTextSearch : IDisposable
{
	/// <summary>
	/// Returns the same deferred sequence as MatchesLazy. No stepping happens until the caller
	/// iterates, and iteration continues from wherever the shared search handle currently stands.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesUnbounded()
	{
		return MatchesLazy();
	}

	#region Funciones Importadas
	/// <summary>
	/// Closes the native search. It is called only from the release routines, each of which zeroes
	/// the handle field right after.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_FindClose")]
	private static extern void FindClose(System.IntPtr searchHandle);

	/// <summary>
	/// Takes the page handle, a pointer to the search bytes, the flags as an int and the start
	/// index. It returns the search handle stored in the handle field.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_FindStart")]
	private static extern System.IntPtr FindStart(System.IntPtr textPageHandle, System.IntPtr findWhat, int flags,int startIndex);

	/// <summary>
	/// Returns true when it moved the search forward onto another match and false once none is
	/// left. Every forward method relies on that result to choose between a real Link and the
	/// sentinel.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_FindNext")]
	private static extern bool FindNext(System.IntPtr searchHandle);

	/// <summary>
	/// Backward counterpart of FindNext, used by every PreviousMatch* method.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_FindPrev")]
	private static extern bool FindPrev(System.IntPtr searchHandle);
	/// <summary>
	/// Read only after a successful step, and passed as the third Link argument.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetSchCount")]
	private static extern int GetSchCount(System.IntPtr searchHandle);

	/// <summary>
	/// Read only after a successful step, and passed as the second Link argument.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pdfrenderer", EntryPoint = "FPDFText_GetSchResultIndex")]
	private static extern int GetSchResultIndex(System.IntPtr searchHandle);
	#endregion

	/// <summary>
	/// Set by whichever release routine runs first. Each release routine tests it first, so later
	/// Dispose or Close* calls skip the close and the reference release.
	/// </summary>
	private bool disposed;
	/// <summary>
	/// Search handle returned by FindStart, and IntPtr.Zero once released. MatchesLazy treats Zero
	/// as nothing to search.
	/// </summary>
	private System.IntPtr handle;
	/// <summary>
	/// Kept only to stamp PageNumber on each Link. The constructor rejects null, so the field is
	/// never null afterwards.
	/// </summary>
	private PdfTextPage textPage;

	/// <summary>
	/// Drains MatchesCounted into a new list. The result is empty when the cursor is already past
	/// the last match or the handle has been released, and the cursor ends past the last match.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectCountedMatches()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesCounted())
		{
			results.Add(link);
		}
		return results;
	}

	/// <summary>
	/// Materializes MatchesWithinPage, which is the same forward walk as MatchesLazy.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectMatchesWithinPage()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesWithinPage())
		{
			results.Add(link);
		}
		return results;
	}
	public System.Collections.Generic.IEnumerable<Link> MatchesCounted()
	{
		return MatchesLazy();
	}

	/// <summary>
	/// One backward step. On success it returns Link(page, result index, count), otherwise Link(-1,
	/// -1, -1), so callers test for -1 instead of null. Case handling is fixed by the flags given
	/// to the constructor, not by this method.
	/// </summary>
	public Link PreviousMatchIgnoringCase()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	#region Dispose
	/// <summary>
	/// Releases through ReleaseHandleLockedDeferred with true, then suppresses finalization so the
	/// finalizer does not repeat the release.
	/// </summary>
	public void Dispose()
	{
		ReleaseHandleLockedDeferred(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Runs only if no public release ran, since every one of them calls SuppressFinalize. It uses
	/// the same routine as Dispose, passing false.
	/// </summary>
	~PdfTextSearch()
	{
		ReleaseHandleLockedDeferred(false);
	}
	#endregion


	/// <summary>
	/// Same close-and-mark steps as Dispose, but through ReleaseHandleSynced, which releases a
	/// different library reference.
	/// </summary>
	public void CloseSynced()
	{
		ReleaseHandleSynced(false);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Materializes MatchesCached. Since the enumeration advances the shared cursor, a second call
	/// returns only the matches found after the first call stopped.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectCachedMatches()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesCached())
		{
			results.Add(link);
		}
		return results;
	}

	/// <summary>
	/// Returns the current field value without transferring ownership. A stored copy refers to a
	/// closed search once any release routine has run.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr YieldHandle()
	{
		return handle;
	}

	/// <summary>
	/// Releases through ReleaseHandleMonitored.
	/// </summary>
	public void CloseMonitoredNow()
	{
		ReleaseHandleMonitored(true);
		System.GC.SuppressFinalize(this);
	}


	/// <summary>
	/// Releases through ReleaseHandleMonitoredAlt with true.
	/// </summary>
	public void ReleaseNow()
	{
		ReleaseHandleMonitoredAlt(true);
		System.GC.SuppressFinalize(this);
	}


	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr TakeHandle()
	{
		return handle;
	}


	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr GetHandle()
	{
		return handle;
	}

	/// <summary>
	/// Materializes MatchesOrdered, which is the plain forward walk of MatchesLazy.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectOrderedMatches()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesOrdered())
		{
			results.Add(link);
		}
		return results;
	}


	/// <summary>
	/// Same forward walk as MatchesLazy. No range is applied here.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesInRange()
	{
		return MatchesLazy();
	}

	/// <summary>
	/// Materializes MatchesPaged, which is the same forward walk as MatchesLazy.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectPagedMatches()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesPaged())
		{
			results.Add(link);
		}
		return results;
	}


	/// <summary>
	/// Releases through ReleaseHandleLocked, the same routine CloseLocked uses.
	/// </summary>
	public void CloseLockedAlt()
	{
		ReleaseHandleLocked(false);
		System.GC.SuppressFinalize(this);
	}


	/// <summary>
	/// Backward step with the same sentinel rule as every PreviousMatch* method.
	/// </summary>
	public Link PreviousMatchInRange()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}


	/// <summary>
	/// Reads the live field, so it yields IntPtr.Zero after any release.
	/// </summary>
	public System.IntPtr Handle
	{
		get
		{
			return handle;
		}
	}

	/// <summary>
	/// Bit flags combined into the int passed to FindStart. For example, MATCH_CASE_AND_WHOLE_WORD
	/// is 0x01 | 0x02 = 0x03.
	/// </summary>
	public enum SearchFlags
	{
		// Resumen:
		//     Search without any flags.
		NONE = 0x00,
		//
		// Resumen:
		//     Match case.
		MATCH_CASE = 0x01,
		//
		// Resumen:
		//     Matches the specified search string only if it is not part of a larger word.
		MATCH_WHOLE_WORD = 0x02,
		//
		// Resumen:
		//     Match case and wholeword
		MATCH_CASE_AND_WHOLE_WORD = 0x03
	}


	/// <summary>
	/// One forward step. Every NextMatch* method has this same body, and all of them advance the
	/// one shared cursor.
	/// </summary>
	public Link NextMatchByStatus()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchPaged()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}


	public Link NextMatchBySize()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link PreviousMatchWrapped()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}


	#region Constructor
	/// <summary>
	/// The search bytes are copied before the native call. The flags default to 0, which is NONE.
	/// </summary>
	public PdfTextSearch(PdfTextPage textPage, byte[] findWhat, int startIndex, SearchFlags flags=0)
    {
		// A null page fails here, before any library reference is added.
		if (textPage == null)
			throw new System.NullReferenceException();
		// A negative start index such as -1 throws, and 0 starts at the beginning of the page
		// text. No upper bound is checked here.
		if (startIndex < 0)
			throw new System.ArgumentOutOfRangeException();
		// Adds the library reference that a release routine later drops. It runs before the handle
		// exists, so a release still drops it even if the handle ends up Zero.
		PdfLibrary.AddReference2("PDFSearchHandle");

		this.textPage = textPage;

		/// *********  AGREGA PUNTERO A MEMORIA GLOBAL  *********
		System.IntPtr findWhatPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(findWhat.Length);
		/// *********  INVOKA FUNCION NATIVA  *********
		System.Runtime.InteropServices.Marshal.Copy(findWhat, 0, findWhatPtr, findWhat.Length);
		// The byte array is copied as-is with no terminator or encoding step, and the unmanaged
		// buffer is freed right after this call. MatchesLazy guards against a Zero result.
		handle = FindStart(textPage.Handle, findWhatPtr, (int)flags,startIndex);
		/// *********  LIBERA PUNTERO DE MEMORIA GLOBAL  *********
		System.Runtime.InteropServices.Marshal.FreeHGlobal(findWhatPtr);
	}
	#endregion

	/// <summary>
	/// Another accessor returning the live handle field.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr FetchHandle()
	{
		return handle;
	}

	/// <summary>
	/// Forward step with the shared sentinel rule.
	/// </summary>
	public Link NextMatchInRange()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}
	/// <summary>
	/// Same as CollectLazyMatches. It builds a fresh list from MatchesLazy.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectLazyMatchesCopy()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesLazy())
		{
			results.Add(link);
		}
		return results;
	}


	/// <summary>
	/// Materializes MatchesFromFirst. The walk begins at the current cursor, not at the first
	/// match.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectMatchesFromFirst()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesFromFirst())
		{
			results.Add(link);
		}
		return results;
	}


	/// <summary>
	/// Materializes MatchesInRange, which is the plain forward walk.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectMatchesInRange()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesInRange())
		{
			results.Add(link);
		}
		return results;
	}


	public Link NextMatchOnPage()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}


	/// <summary>
	/// Delegates to MatchesLazy, so results come in the order FindNext reports them.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesOrdered()
	{
		return MatchesLazy();
	}


	public Link PreviousMatchStreamed()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}


	/// <summary>
	/// Backward step with the shared sentinel rule.
	/// </summary>
	public Link PreviousMatchFromPage()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public System.Collections.Generic.IEnumerable<Link> MatchesFromPage()
	{
		return MatchesLazy();
	}


	/// <summary>
	/// Releases through ReleaseHandleLocked.
	/// </summary>
	public void CloseLocked()
	{
		ReleaseHandleLocked(false);
		System.GC.SuppressFinalize(this);
	}


	public Link PreviousMatchBackward()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchOrdered()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Materializes MatchesFromPage.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectMatchesOnPage()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesFromPage())
		{
			results.Add(link);
		}
		return results;
	}


	public System.Collections.Generic.IEnumerable<Link> MatchesCached()
	{
		return MatchesLazy();
	}

	/// <summary>
	/// Closes the handle under PdfLibrary.SyncRoot only when it is non-zero, then zeroes it so no
	/// later pass closes it again. The library reference is dropped outside the lock, and disposed
	/// is set last.
	/// </summary>
	protected virtual void ReleaseHandleLocked(bool disposing)
	{
		if (!disposed)
		{
			/// <summary>Medio de bloqueo evita en ejecución varios documentos.</summary>
			lock (PdfLibrary.SyncRoot)
			{
				if (handle != System.IntPtr.Zero)
				{
					// FPDFText_FindClose
					FindClose(handle);
					handle = System.IntPtr.Zero;
				}
			}
			// Runs even when the handle was already Zero, so the reference added in the
			// constructor is still released.
			PdfLibrary.ReleaseReference3("Panel");
			disposed = true;
		}
	}

	public Link NextMatchCaseSensitive()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Same steps as ReleaseHandleLocked, written as Monitor.Enter with a lockTaken flag. The
	/// finally block exits only a lock that was actually acquired.
	/// </summary>
	protected virtual void ReleaseHandleMonitored(bool disposing)
	{
		if (!disposed)
		{
			/// <summary>Medio de bloqueo evita en ejecución varios documentos.</summary>
			object syncRoot = PdfLibrary.SyncRoot;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(syncRoot, ref lockTaken);

				if (handle != System.IntPtr.Zero)
				{
					// FPDFText_FindClose
					FindClose(handle);
					handle = System.IntPtr.Zero;
				}
			}
			finally
			{
				if (lockTaken) System.Threading.Monitor.Exit(syncRoot);
			}
			// Drops a library reference after the lock has been released.
			PdfLibrary.ReleaseReference1("Image1");
			disposed = true;
		}
	}

	/// <summary>
	/// Delegates to MatchesLazy, so it walks forward.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesReversed()
	{
		return MatchesLazy();
	}

	public System.Collections.Generic.IEnumerable<Link> MatchesPaged()
	{
		return MatchesLazy();
	}


	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr EmitHandle()
	{
		return handle;
	}


	public System.Collections.Generic.IEnumerable<Link> MatchesAll()
	{
		return MatchesLazy();
	}

	/// <summary>
	/// Forward step with the shared sentinel rule.
	/// </summary>
	public Link NextMatchByIndex()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr ObtainHandle()
	{
		return handle;
	}


	public Link NextMatchFromPageStart()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}


	public Link NextMatchFromOffset()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link PreviousMatchFromStart()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Used by CloseSynced. It follows the same guard, lock, close and zero pattern as the other
	/// release routines.
	/// </summary>
	protected virtual void ReleaseHandleSynced(bool disposing)
	{
		if (!disposed)
		{
			/// <summary>Medio de bloqueo evita en ejecución varios documentos.</summary>
			lock (PdfLibrary.SyncRoot)
			{
				if (handle != System.IntPtr.Zero)
				{
					// FPDFText_FindClose
					FindClose(handle);
					handle = System.IntPtr.Zero;
				}
			}
			PdfLibrary.ReleaseReference1("_USR_2.AVI");
			disposed = true;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr LoadHandle()
	{
		return handle;
	}

	/// <summary>
	/// Fresh list of the remaining forward matches.
	/// </summary>
	public System.Collections.Generic.IList<Link> CollectLazyMatches()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesLazy())
		{
			results.Add(link);
		}
		return results;
	}



	/// <summary>
	/// Same pattern as ReleaseHandleLocked, with its own reference release.
	/// </summary>
	protected virtual void ReleaseHandleLockedAlt(bool disposing)
	{
		if (!disposed)
		{
			/// <summary>Medio de bloqueo evita en ejecución varios documentos.</summary>
			lock (PdfLibrary.SyncRoot)
			{
				if (handle != System.IntPtr.Zero)
				{
					// FPDFText_FindClose
					FindClose(handle);
					handle = System.IntPtr.Zero;
				}
			}
			PdfLibrary.ReleaseReference1("PanelPC");
			disposed = true;
		}
	}


	/// <summary>
	/// Backward step. Whole-word matching depends only on the constructor flags.
	/// </summary>
	public Link PreviousMatchWholeWord()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}


	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr ProvideHandle()
	{
		return handle;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr SupplyHandle()
	{
		return handle;
	}


	public Link NextMatchCached()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}


	/// <summary>
	/// Delegates to MatchesLazy. Case handling comes from the constructor flags.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesIgnoringCase()
	{
		return MatchesLazy();
	}

	public Link PreviousMatchCached()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchStreamed()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public System.Collections.Generic.IList<Link> CollectMatchesFromOffset()
	{
		System.Collections.Generic.List<Link> results = new System.Collections.Generic.List<Link>();
		foreach (var link in MatchesFromOffset())
		{
			results.Add(link);
		}
		return results;
	}


	public System.Collections.Generic.IEnumerable<Link> MatchesStreamed()
	{
		return MatchesLazy();
	}


	/// <summary>
	/// Iterator method, so its body runs at the first MoveNext, not at call time. Obtaining the
	/// sequence, calling Dispose, then iterating yields nothing.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesLazy()
	{
		// Zero means the search was released or never started, so nothing is yielded.
		if (handle != System.IntPtr.Zero)
		{
			// Yields one Link per successful step and stops at the first false. Abandoning
			// iteration leaves the cursor on the last yielded match.
			while (FindNext(handle)) // FPDFText_FindNext
				yield return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		}
	}

	public Link NextMatchLazy()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Backward step. After two NextMatch calls, one PreviousMatch call returns to the first
	/// match's position.
	/// </summary>
	public Link PreviousMatch()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatch()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Takes PdfLibrary.SyncRoot through Monitor.Enter, like the other release routines.
	/// </summary>
	protected virtual void ReleaseHandleUnlocked(bool disposing)
	{
		if (!disposed)
		{
			/// <summary>Medio de bloqueo evita en ejecución varios documentos.</summary>
			object syncRoot = PdfLibrary.SyncRoot;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(syncRoot, ref lockTaken);

				if (handle != System.IntPtr.Zero)
				{
					// FPDFText_FindClose
					FindClose(handle);
					handle = System.IntPtr.Zero;
				}
			}
			finally
			{
				if (lockTaken) System.Threading.Monitor.Exit(syncRoot);
			}
			PdfLibrary.ReleaseReference1("file:///");
			disposed = true;
		}
	}

	/// <summary>
	/// Releases through ReleaseHandleUnlocked with true.
	/// </summary>
	public void DisposeUnlocked()
	{
		ReleaseHandleUnlocked(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Releases through ReleaseHandleMonitoredAlt.
	/// </summary>
	public void CloseMonitored()
	{
		ReleaseHandleMonitoredAlt(false);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Used by Dispose, the finalizer and CloseStrictNow. It releases under the same tag string
	/// that the constructor passed to AddReference2.
	/// </summary>
	protected virtual void ReleaseHandleLockedDeferred(bool disposing)
	{
		if (!disposed)
		{
			/// <summary>Medio de bloqueo evita en ejecución varios documentos.</summary>
			lock (PdfLibrary.SyncRoot)
			{
				if (handle != System.IntPtr.Zero)
				{
					// FPDFText_FindClose
					FindClose(handle);
					handle = System.IntPtr.Zero;
				}
			}
			PdfLibrary.ReleaseReference6("PDFSearchHandle");
			disposed = true;
		}
	}

	/// <summary>
	/// Delegates to MatchesLazy, starting at the current cursor.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesFromFirst()
	{
		return MatchesLazy();
	}

	/// <summary>
	/// Delegates to MatchesLazy, which walks forward.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesFromLast()
	{
		return MatchesLazy();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr ReadHandle()
	{
		return handle;
	}

	public Link PreviousMatchFromEnd()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchFromPage()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchForward()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public System.Collections.Generic.IEnumerable<Link> MatchesFromOffset()
	{
		return MatchesLazy();
	}

	public Link NextMatchFromStart()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link PreviousMatchOnPage()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Releases through ReleaseHandleUnlocked.
	/// </summary>
	public void CloseUnlockedAlt()
	{
		ReleaseHandleUnlocked(false);
		System.GC.SuppressFinalize(this);
	}

	public Link NextMatchFromEnd()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchWrapped()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Same as CloseUnlockedAlt.
	/// </summary>
	public void CloseUnlockedDeferred()
	{
		ReleaseHandleUnlocked(false);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Delegates to MatchesLazy, which walks forward.
	/// </summary>
	public System.Collections.Generic.IEnumerable<Link> MatchesBackward()
	{
		return MatchesLazy();
	}

	public System.Collections.Generic.IEnumerable<Link> MatchesWithinPage()
	{
		return MatchesLazy();
	}

	public Link PreviousMatchFromLast()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Calls FindNext, so it moves forward.
	/// </summary>
	public Link NextMatchBackward()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchReversed()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public System.Collections.Generic.IEnumerable<Link> MatchesWholeWord()
	{
		return MatchesLazy();
	}

	public Link NextMatchAll()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchIgnoringCase()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchFromLast()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Releases through ReleaseHandleMonitored.
	/// </summary>
	public void CloseMonitoredAlt()
	{
		ReleaseHandleMonitored(false);
		System.GC.SuppressFinalize(this);
	}

	public Link NextMatchWholeWord()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.IntPtr ReturnHandle()
	{
		return handle;
	}

	public Link PreviousMatchPaged()
	{
		if (FindPrev(handle)) // FPDFText_FindPrev
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	public Link NextMatchUnbounded()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}

	/// <summary>
	/// Releases through ReleaseHandleMonitoredAlt.
	/// </summary>
	public void CloseStrict()
	{
		ReleaseHandleMonitoredAlt(false);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Same routine as Dispose.
	/// </summary>
	public void CloseStrictNow()
	{
		ReleaseHandleLockedDeferred(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Used by ReleaseNow, CloseMonitored and CloseStrict. It follows the same guard, lock, close
	/// and zero pattern.
	/// </summary>
	protected virtual void ReleaseHandleMonitoredAlt(bool disposing)
	{
		if (!disposed)
		{
			/// <summary>Medio de bloqueo evita en ejecución varios documentos.</summary>
			object syncRoot = PdfLibrary.SyncRoot;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(syncRoot, ref lockTaken);

				if (handle != System.IntPtr.Zero)
				{
					// FPDFText_FindClose
					FindClose(handle);
					handle = System.IntPtr.Zero;
				}
			}
			finally
			{
				if (lockTaken) System.Threading.Monitor.Exit(syncRoot);
			}
			PdfLibrary.ReleaseReference1("&language=");
			disposed = true;
		}
	}

	/// <summary>
	/// Forward step with the shared sentinel rule.
	/// </summary>
	public Link NextMatchByNumber()
	{
		if (FindNext(handle)) // FPDFText_FindNext
			return new Link(textPage.PageNumber, GetSchResultIndex(handle), GetSchCount(handle));
		return new Link(-1, -1, -1);
	}
}
