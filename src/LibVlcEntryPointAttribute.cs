using System;

/// <summary>
/// Names the native export a delegate type stands for; NativeFunctionResolver binds by it.
/// </summary>
[AttributeUsage(AttributeTargets.Delegate)]
public sealed class LibVlcEntryPointAttribute : Attribute
{
    public string Name { get; private set; }

    public LibVlcEntryPointAttribute(string name)
    {
        Name = name;
    }
}
