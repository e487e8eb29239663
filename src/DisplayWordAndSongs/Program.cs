/*
 * Entry point: records the running assembly, its file path and that file's version data in static
 * globals, then hands one console progress reporter to version registration and database setup, in
 * that order.
 */
namespace DisplayWordAndSongs
{
    using System;
    using System.Diagnostics;
    using System.Reflection;

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            AppGlobals.ProgramAssembly = Assembly.GetExecutingAssembly();
            AppGlobals.AppName = AppGlobals.ProgramAssembly.Location;
            // Version data is read from the assembly's file on disk, so the path must be set
            // first.
            AppGlobals.VersionInfo = FileVersionInfo.GetVersionInfo(AppGlobals.AppName);

            ProgressReporter e = new ProgressReporter();

            DataInitializer.RegisterVersion(e);
            DataInitializer.InitializeDatabase(e);
        }
    }
}
