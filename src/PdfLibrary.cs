/*
 * Wraps a native PDF rendering library behind one lazily created shared instance whose lifetime
 * follows a static reference count. The private constructor calls the native init once per
 * process, guarded by the static initialized flag, and the Instance property and the GetInstance
 * methods create that object when needed. AddReference methods raise the count under SyncRoot. The
 * ReleaseReference methods that decrement it tear things down at zero, either by destroying the
 * native library directly or by disposing the instance. The DisposeCore methods share the
 * disposed, libraryDestroyed and instance statics, and the GetStatusAfter methods read the native
 * last-error code as an ErrorCode.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Objects come only from the private constructor, so all access goes through Instance or a
/// GetInstance method; the object holds just the enabled flag, and all other state is static and
/// shared.
/// </summary>
public class PdfLibrary : IDisposable
{
    /// <summary>
    /// Takes an ANSI-marshalled notice string; the constructor is the only caller shown, and it
    /// calls this at most once per process because nothing in this class clears initialized.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_InitLibrary", CharSet = CharSet.Ansi)]
    static extern void NativeInitLibrary(string notice);

    /// <summary>
    /// Called only from ReleaseReference1, 3 and 6, and only when the count is zero, the instance
    /// is already disposed and libraryDestroyed is still false, so that flag gates a single call.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_DestroyLibrary")]
    static extern void NativeDestroyLibrary();

    /// <summary>
    /// Returns the native library's most recent error as an unsigned number; the GetStatusAfter
    /// methods cast it straight to ErrorCode.
    /// </summary>
    [DllImport("pdfrenderer", EntryPoint = "FPDF_GetLastError")]
    static extern uint NativeGetLastError();

    /// <summary>
    /// Reads and writes the same per-instance field as every SetEnabledFlag and IsEnabledFlag
    /// method.
    /// </summary>
    public bool Enabled { get { return enabled; } set { enabled = value; } }

    /// <summary>
    /// Members take the values 0 to 6 in order, so a native error of 3 casts to ErrFormat; a native
    /// value above 6 becomes an unnamed ErrorCode value, because the cast does not fail.
    /// </summary>
    public enum ErrorCode { ErrSuccess, ErrUnknown, ErrFile, ErrFormat, ErrPassword, ErrSecurity, ErrPage }

    /// <summary>
    /// Matches the module name used in every DllImport attribute above.
    /// </summary>
    public const string LibraryName = "pdfrenderer";

    /// <summary>
    /// Every reference-count change and every DisposeCore(bool) body locks on this object. Monitor
    /// locks are re-entrant, so a ReleaseReference method can call Dispose while already holding it
    /// without deadlocking.
    /// </summary>
    public static object SyncRoot = new object();
    /// <summary>
    /// These flags are static, so they describe the process-wide native library rather than one
    /// object: disposed marks the shared instance as disposed, libraryDestroyed gates the native
    /// destroy call, and initialized gates the native init call.
    /// </summary>
    static bool disposed = false, libraryDestroyed = false, initialized = false;
    /// <summary>
    /// Teardown sets this to null, so the next Instance or GetInstance call builds a fresh object.
    /// </summary>
    static PdfLibrary instance;
    /// <summary>
    /// Counts holders of the library; it rises in the AddReference methods and falls only in
    /// ReleaseReference1, 3 and 6.
    /// </summary>
    static int referenceCount = 0;

    /// <summary>
    /// Creates the object on first use, which runs the constructor and possibly the native init;
    /// the null check itself takes no lock, though the reference methods call getters like this one
    /// while holding SyncRoot.
    /// </summary>
    public static PdfLibrary Instance { get { if (instance == null) { instance = new PdfLibrary(); } return instance; } }

    /// <summary>
    /// Runs the shared teardown with disposing true, then tells the garbage collector not to run
    /// the finalizer for this object.
    /// </summary>
    public void Dispose()
    {
        DisposeCore6(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Finalizer route into the same teardown; it passes disposing false, which DisposeCore6 does
    /// not read.
    /// </summary>
    ~PdfLibrary()
    {
        DisposeCore6(false);
    }
    /// <summary>
    /// Each parameterless DisposeCore method forwards to one DisposeCore(bool) method with a fixed
    /// argument.
    /// </summary>
    protected virtual void DisposeCore1()
    {
        DisposeCore13(true);
    }
    protected virtual void DisposeCore2()
    {
        DisposeCore5(false);
    }
    protected virtual void DisposeCore11()
    {
        DisposeCore16(true);
    }
    protected virtual void DisposeCore19()
    {
        DisposeCore12(false);
    }
    /// <summary>
    /// Each DisposeCore(bool) method has one shape under SyncRoot. Once disposed is set, it does
    /// nothing. Otherwise it clears the instance slot when the count is zero. The methods differ
    /// only in the values they write to libraryDestroyed and disposed, and none of them calls into
    /// the native library.
    /// </summary>
    protected virtual void DisposeCore7(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = false;
                    }
                    disposed = true;
                    instance = null;
                }
                disposed = true;
            }
        }
    }
    protected virtual void DisposeCore14(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = true;
                    }
                    disposed = true;
                    instance = null;
                }
                disposed = true;
            }
        }
    }
    /// <summary>
    /// Used by Dispose, the finalizer and DisposeNow4. Trace with the count at 0 and disposed
    /// false: libraryDestroyed, disposed and the slot become true, true and null. With the count at
    /// 2, only disposed becomes true, so the object stays reachable, and a later release to zero
    /// takes the destroy branch in ReleaseReference1 or 6.
    /// </summary>
    protected virtual void DisposeCore6(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = true;
                    }
                    disposed = true;
                    instance = null;
                }
                disposed = true;
            }
        }
    }
    /// <summary>
    /// Unlike DisposeCore6, this method writes false to disposed in both places, so a later call
    /// still passes the !disposed check and runs the body again.
    /// </summary>
    protected virtual void DisposeCore18(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = false;
                    }
                    disposed = false;
                    instance = null;
                }
                disposed = false;
            }
        }
    }
    protected virtual void DisposeCore4(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = false;
                    }
                    disposed = true;
                    instance = null;
                }
                disposed = true;
            }
        }
    }
    protected virtual void DisposeCore16(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = true;
                    }
                    disposed = true;
                    instance = null;
                }
                disposed = true;
            }
        }
    }
    /// <summary>
    /// Here disposed ends true whatever the count, because the outer assignment overwrites the
    /// inner false; libraryDestroyed keeps its value. ReleaseReference3 reaches this through
    /// DisposeNow1.
    /// </summary>
    protected virtual void DisposeCore13(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = false;
                    }
                    disposed = false;
                    instance = null;
                }
                disposed = true;
            }
        }
    }
    protected virtual void DisposeCore3()
    {
        DisposeCore4(false);
    }
    protected virtual void DisposeCore5(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = false;
                    }
                    disposed = true;
                    instance = null;
                }
                disposed = true;
            }
        }
    }
    protected virtual void DisposeCore20()
    {
        DisposeCore12(false);
    }
    /// <summary>
    /// Sets libraryDestroyed and clears the slot when the count is zero, but leaves disposed false;
    /// DisposeNow2 and several parameterless methods route here.
    /// </summary>
    protected virtual void DisposeCore12(bool disposing)
    {
        lock (SyncRoot)
        {
            if (!disposed)
            {
                if (referenceCount == 0)
                {
                    if (!libraryDestroyed)
                    {
                        libraryDestroyed = true;
                    }
                    disposed = false;
                    instance = null;
                }
                disposed = false;
            }
        }
    }
    protected virtual void DisposeCore21()
    {
        DisposeCore12(true);
    }
    protected virtual void DisposeCore8()
    {
        DisposeCore12(true);
    }
    /// <summary>
    /// Per-instance flag that the constructor sets to true, so a fresh object built after teardown
    /// starts enabled again.
    /// </summary>
    private bool enabled;
    protected virtual void DisposeCore17()
    {
        DisposeCore14(false);
    }
    protected virtual void DisposeCore10()
    {
        DisposeCore12(false);
    }
    protected virtual void DisposeCore15()
    {
        DisposeCore14(false);
    }
    protected virtual void DisposeCore9()
    {
        DisposeCore13(false);
    }

    /// <summary>
    /// Each DisposeNow method pairs one DisposeCore(bool) method with GC.SuppressFinalize, so once
    /// it has been called the finalizer will not run teardown for this object.
    /// </summary>
    public void DisposeNow1()
    {
        DisposeCore13(true);
        GC.SuppressFinalize(this);
    }
    public void DisposeNow2()
    {
        DisposeCore12(true);
        GC.SuppressFinalize(this);
    }
    public void DisposeNow3()
    {
        DisposeCore5(false);
        GC.SuppressFinalize(this);
    }
    public void DisposeNow4()
    {
        // ReleaseReference1 calls this when the count reaches zero before any dispose; it passes
        // disposing false and still suppresses finalization.
        DisposeCore6(false);
        GC.SuppressFinalize(this);
    }
    public void DisposeNow5()
    {
        DisposeCore14(true);
        GC.SuppressFinalize(this);
    }
    public void DisposeNow6()
    {
        DisposeCore16(true);
        GC.SuppressFinalize(this);
    }
    public void DisposeNow7()
    {
        DisposeCore16(true);
        GC.SuppressFinalize(this);
    }
    public void DisposeNow8()
    {
        DisposeCore13(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Expanded form of a lock statement. Monitor.Enter sets lockTaken only once the lock is held,
    /// and the finally block exits only in that case, so an exception before acquisition never
    /// releases a lock this thread does not own.
    /// </summary>
    internal static void AddReference1(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            // Raising the count and making sure the instance exists happen during one hold of the
            // lock, so a concurrent release never sees the new holder without the object.
            PdfLibrary.referenceCount += 1;
            // GetInstance6 rebuilds the object if teardown cleared the slot, so the holder always
            // ends up with a live instance.
            PdfLibrary.GetInstance6().ResetState7();
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// Same steps as AddReference1, written with a lock statement instead of explicit Monitor
    /// calls.
    /// </summary>
    internal static void AddReference2(string tag)
    {
        lock (PdfLibrary.SyncRoot)
        {
            PdfLibrary.referenceCount += 1;
            Instance.ResetState4();
        }
    }
    internal static void AddReference3(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            PdfLibrary.referenceCount += 1;
            PdfLibrary.GetInstance3().ResetState12();
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// While holding the lock, makes sure the shared instance exists and calls ResetState9 on it,
    /// so after a full teardown this brings an object back into the slot.
    /// </summary>
    internal static void ReleaseReference2(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            PdfLibrary.referenceCount += 0;
            PdfLibrary.GetInstance3().ResetState9();
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// Runs whenever the slot is empty, but the native init runs only the first time, because
    /// initialized stays true afterwards. Resetting libraryDestroyed first marks the library as
    /// live again.
    /// </summary>
    private PdfLibrary()
    {
        enabled = true;
        if (!initialized)
        {
            libraryDestroyed = false;

            NativeInitLibrary("These binary file is intended to be used only by PDFRenderer plugin for Unity3D. http://paroxe.com/products/pdf-renderer/");

            initialized = true;
        }
    }
    /// <summary>
    /// Same shape as ReleaseReference2, reaching the instance through GetInstance13 and calling
    /// ResetState10.
    /// </summary>
    internal static void ReleaseReference7(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            PdfLibrary.referenceCount += 0;
            PdfLibrary.GetInstance13().ResetState10();
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// Same steps as AddReference2; AddReference3, 5 and 6 differ only in the GetInstance and
    /// ResetState methods they call.
    /// </summary>
    internal static void AddReference4(string tag)
    {
        lock (PdfLibrary.SyncRoot)
        {
            PdfLibrary.referenceCount += 1;
            PdfLibrary.GetInstance12().ResetState5();
        }
    }
    /// <summary>
    /// Counterpart of the AddReference methods. Trace from a count of 1: it drops to 0. If the
    /// instance was already disposed, the native library is destroyed once and the slot cleared;
    /// otherwise DisposeNow4 runs the DisposeCore6 teardown. From a count of 3, it drops to 2 and
    /// nothing else happens.
    /// </summary>
    internal static void ReleaseReference1(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            // A release with no matching add makes the count negative, and zero is then skipped
            // until enough adds bring it back.
            PdfLibrary.referenceCount -= 1;
            if (PdfLibrary.referenceCount == 0)
            {
                // disposed being true here means the object was disposed while holders remained,
                // so the teardown that DisposeCore6 deferred finishes now.
                if (PdfLibrary.disposed)
                {
                    // This flag stops a second release at zero from calling the native destroy
                    // twice.
                    if (!PdfLibrary.libraryDestroyed)
                    {
                        PdfLibrary.libraryDestroyed = true;
                        NativeDestroyLibrary();
                    }
                    PdfLibrary.instance = null;
                }
                else
                {
                    // Relies on the slot being set, which an earlier AddReference ensures unless a
                    // teardown has cleared it since.
                    PdfLibrary.instance.DisposeNow4();
                }
            }
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    internal static void AddReference6(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            PdfLibrary.referenceCount += 1;
            PdfLibrary.GetInstance7().ResetState5();
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// Same shape as ReleaseReference2, written with a lock statement.
    /// </summary>
    internal static void ReleaseReference8(string tag)
    {
        lock (PdfLibrary.SyncRoot)
        {
            PdfLibrary.referenceCount += 0;
            PdfLibrary.GetInstance8().ResetState10();
        }
    }
    /// <summary>
    /// Same decision as ReleaseReference1, written with a lock statement; the non-disposed branch
    /// goes through Dispose and reaches the same DisposeCore6 body.
    /// </summary>
    internal static void ReleaseReference6(string tag)
    {
        lock (PdfLibrary.SyncRoot)
        {
            PdfLibrary.referenceCount -= 1;
            if (PdfLibrary.referenceCount == 0)
            {
                if (PdfLibrary.disposed)
                {
                    if (!PdfLibrary.libraryDestroyed)
                    {
                        PdfLibrary.libraryDestroyed = true;
                        NativeDestroyLibrary();
                    }
                    PdfLibrary.instance = null;
                }
                else
                {
                    PdfLibrary.instance.Dispose();
                }
            }
        }
    }
    /// <summary>
    /// Same as ReleaseReference1, except that the non-disposed branch calls DisposeNow1. Its
    /// DisposeCore13 teardown clears the slot and sets disposed but leaves libraryDestroyed
    /// unchanged.
    /// </summary>
    internal static void ReleaseReference3(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            PdfLibrary.referenceCount -= 1;
            if (PdfLibrary.referenceCount == 0)
            {
                if (PdfLibrary.disposed)
                {
                    if (!PdfLibrary.libraryDestroyed)
                    {
                        PdfLibrary.libraryDestroyed = true;
                        NativeDestroyLibrary();
                    }
                    PdfLibrary.instance = null;
                }
                else
                {
                    PdfLibrary.instance.DisposeNow1();
                }
            }
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// ReleaseReference4, 5, 8 and 10 follow this same shape with different GetInstance and
    /// ResetState pairs.
    /// </summary>
    internal static void ReleaseReference10(string tag)
    {
        lock (PdfLibrary.SyncRoot)
        {
            PdfLibrary.referenceCount += 0;
            PdfLibrary.GetInstance13().ResetState5();
        }
    }
    internal static void ReleaseReference4(string tag)
    {
        lock (PdfLibrary.SyncRoot)
        {
            PdfLibrary.referenceCount += 0;
            PdfLibrary.GetInstance11().ResetState9();
        }
    }
    internal static void AddReference5(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            PdfLibrary.referenceCount += 1;
            PdfLibrary.GetInstance5().ResetState1();
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    internal static void ReleaseReference9(string tag)
    {
        object lockObject = PdfLibrary.SyncRoot;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            PdfLibrary.referenceCount += 0;
            PdfLibrary.GetInstance3().ResetState11();
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    internal static void ReleaseReference5(string tag)
    {
        lock (PdfLibrary.SyncRoot)
        {
            PdfLibrary.referenceCount += 0;
            PdfLibrary.GetInstance4().ResetState8();
        }
    }

    /// <summary>
    /// Each GetStatusAfter method first makes sure the instance exists, which runs the native init
    /// if it has not run yet, and then reads the native last error. The ResetState call in between
    /// has an empty body.
    /// </summary>
    public static ErrorCode GetStatusAfter1()
    {
        GetInstance16().ResetState13();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter2()
    {
        GetInstance7().ResetState5();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter3()
    {
        GetInstance7().ResetState10();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter4()
    {
        GetInstance15().ResetState9();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter5()
    {
        GetInstance13().ResetState5();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter6()
    {
        GetInstance11().ResetState12();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter7()
    {
        GetInstance13().ResetState12();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter8()
    {
        GetInstance15().ResetState5();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter9()
    {
        GetInstance5().ResetState6();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter10()
    {
        // Uses the Instance property instead of a GetInstance method; the effect on the slot is
        // the same.
        Instance.ResetState4();
        return (ErrorCode)NativeGetLastError();
    }
    public static ErrorCode GetStatusAfter11()
    {
        Instance.ResetState5();
        return (ErrorCode)NativeGetLastError();
    }

    /// <summary>
    /// Every SetEnabledFlag method writes the field behind the Enabled setter, so they are
    /// interchangeable with it.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag8(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag3(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag5(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag4(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag2(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag7(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag6(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag9(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag1(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag11(bool value)
    {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabledFlag10(bool value)
    {
        enabled = value;
    }
    /// <summary>
    /// Every IsEnabledFlag method returns the field behind the Enabled getter.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag12()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag11()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag3()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag8()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag10()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag1()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag4()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag5()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag2()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag9()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag6()
    {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabledFlag7()
    {
        return enabled;
    }


    /// <summary>
    /// Every GetInstance method repeats the Instance getter: it creates the object when the slot is
    /// null and otherwise returns the shared one. The GetStatusAfter methods call these without
    /// holding SyncRoot.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance6()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance11()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance14()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance13()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance1()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance7()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance2()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance12()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance5()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance10()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance8()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance3()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance15()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance9()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance4()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static PdfLibrary GetInstance16()
    {
        if (instance == null) { instance = new PdfLibrary(); }
        return instance;
    }

    /// <summary>
    /// The ResetState methods have empty bodies; the reference and status methods call them on the
    /// object a GetInstance call returned.
    /// </summary>
    public void ResetState2() { }
    public void ResetState6() { }
    public void ResetState4() { }
    public void ResetState11() { }
    public void ResetState7() { }
    public void ResetState9() { }
    public void ResetState12() { }
    public void ResetState3() { }
    public void ResetState5() { }
    public void ResetState10() { }
    public void ResetState8() { }
    public void ResetState1() { }
    public void ResetState13() { }
}
