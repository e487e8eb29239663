namespace 퍁;

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

public static class 펔
{
    public static Assembly 팬;
    public static string 퍺;
    public static string 퍵;
    public static string 퍊;
    public static string 퍶;
    public static string 퍩;
    public static string 펠;
    public static FileVersionInfo 퍄;
    public static FileInfo 퍎;
    public static string 퍾;
    public static string 펉;
    public static string 퍢;
    public static DateTime 팫 = DateTime.Now;
    public static TimeZoneInfo 펁 = TimeZoneInfo.Local;
    public static int 퍻;
    public static byte 퍯;
}
