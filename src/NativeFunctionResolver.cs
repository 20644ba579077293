using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>
/// Loads native libraries by name at run time and binds delegate types to their exports through
/// LibVlcEntryPointAttribute, caching each bound delegate per library.
/// </summary>
public static class NativeFunctionResolver
{
    /// <summary>
    /// Sonames of libraries whose unversioned .so link exists only with their -dev package.
    /// </summary>
    private static readonly Dictionary<string, string[]> VersionedNames = new Dictionary<string, string[]>
    {
        { "libvlc", new[] { "libvlc.so.5" } },
        { "libvlccore", new[] { "libvlccore.so.9" } }
    };

    private static readonly Dictionary<IntPtr, Dictionary<Type, Delegate>> bound = new Dictionary<IntPtr, Dictionary<Type, Delegate>>();

    /// <summary>
    /// Loads libName from directory (the system search path when empty), trying "name.so",
    /// "libname.so", then its versioned sonames.
    /// </summary>
    public static IntPtr Load(string libName, string directory)
    {
        List<string> names = new List<string> { libName + ".so" };
        if (!libName.StartsWith("lib"))
            names.Add("lib" + libName + ".so");
        string[] versioned;
        if (VersionedNames.TryGetValue(libName, out versioned))
            names.AddRange(versioned);
        foreach (string name in names)
        {
            IntPtr handle;
            string path = string.IsNullOrEmpty(directory) ? name : Path.Combine(directory, name);
            if (NativeLibrary.TryLoad(path, out handle))
                return handle;
        }
        throw new DllNotFoundException("Can't load native library " + libName + " from '" + directory + "'");
    }

    /// <summary>
    /// Delegate of type T bound to the export named by T's LibVlcEntryPointAttribute.
    /// </summary>
    public static T LibLoadFunctionPointer<T>(IntPtr handle) where T : Delegate
    {
        lock (bound)
        {
            Dictionary<Type, Delegate> functions;
            if (!bound.TryGetValue(handle, out functions))
                bound[handle] = functions = new Dictionary<Type, Delegate>();
            Delegate function;
            if (!functions.TryGetValue(typeof(T), out function))
            {
                LibVlcEntryPointAttribute entryPoint = typeof(T).GetCustomAttribute<LibVlcEntryPointAttribute>();
                function = Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(handle, entryPoint.Name));
                functions[typeof(T)] = function;
            }
            return (T)function;
        }
    }
}
