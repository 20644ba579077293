/*
 * Wraps an IntPtr in the dispose pattern: Dispose and the finalizer both go through
 * ReleaseAllResources, whose disposed flag lets its body run once.
 */
using System;

public class NativeHandle : IDisposable
{
    private bool disposed;
    private IntPtr handle;

    public NativeHandle(IntPtr handle)
    {
        this.handle = handle;
    }

    public void Dispose()
    {
        ReleaseAllResources(true);
        // After an explicit Dispose, the finalizer is skipped.
        GC.SuppressFinalize(this);
    }

    protected virtual void ReleaseAllResources(bool disposing)
    {
        if (!disposed)
        {
            if (handle != IntPtr.Zero)
            {
                handle = IntPtr.Zero;
            }
            disposed = true;
        }
    }

    ~NativeHandle()
    {
        ReleaseAllResources(false);
    }
}
