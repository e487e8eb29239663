/*
 * Shared static slots for the program's assembly, name and version; each stays null until
 * assigned.
 */
namespace DisplayWordAndSongs
{
    using System.Diagnostics;
    using System.Reflection;

    public static class AppGlobals
    {
        public static Assembly ProgramAssembly;
        public static string AppName;
        public static FileVersionInfo VersionInfo;
    }
}
