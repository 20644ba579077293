/*
 * Holds constants describing a build: a version string, a build timestamp, default build type,
 * host, platform and option, and the enums those defaults come from.
 */
using System;
using UnityEngine;

public static class BuildInfo
{    
    public const string Version = "1.0.1613.5485";
    public const BuildType DefaultBuildType = BuildType.Build;
    public const HostKind DefaultHostKind = HostKind.OSX;
    public const Platform DefaultPlatform = Platform.OSX;
    public const BuildOption DefaultOption = BuildOption.None;
    /// <summary>
    /// The long is a tick count of 100-nanosecond units since midnight, January 1 of year 1.
    /// </summary>
    public static readonly DateTime BuildDate = new DateTime(636951126800868770L);
    /// <summary>
    /// Each enum here lists None first, so None is the default value of that enum type.
    /// </summary>
    public enum Platform
    {
        None,
        Windows_x86,
        Windows_x64,
        OSX
    }

    public enum HostKind
    {
        None,
        PC,
        OSX
    }

    public enum BuildType
    {
        None,
        Build,
        CAMRON
    }

    public enum BuildOption
    {
        None
    }
}
