/*
 * Holds process-wide registration and application details in public static fields that any code
 * may read or overwrite.
 */
namespace DisplayWordAndSongs;

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

public static class RegistrationInfo
{
    public static Assembly ProgramAssembly;
    public static string IdentityName;
    public static string UserName;
    public static string MachineName;
    public static string AppName;
    public static string AppDirectory;
    public static string AppFileName;
    public static FileVersionInfo VersionInfo;
    public static FileInfo AppFileInfo;
    public static string FileHash;
    public static string ConnectionString;
    public static string ConnectionStringPrefix;
    /// <summary>
    /// Set once from the local clock when the type is initialized, and stays at that value unless
    /// code reassigns it.
    /// </summary>
    public static DateTime StartTime = DateTime.Now;
    public static TimeZoneInfo TimeZone = TimeZoneInfo.Local;
    /// <summary>
    /// Stays zero until code assigns it.
    /// </summary>
    public static int RegistrationId;
    public static byte 퍯;
}
