/*
 * Writes each progress message to the console, prefixed by its percentage.
 */
namespace DisplayWordAndSongs;

using System;

public class ProgressReporter
{
    public void Report(string message, int percent)
    {
        Console.WriteLine(percent + "% " + message);
    }
}
