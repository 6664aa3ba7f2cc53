// Stands in for Android's Android.Util.Log: writes each entry to standard error in logcat's brief
// format, "<priority letter>/<tag>: <msg>".
using System;

namespace Android.Util;

public static class Log
{
    public static int WriteLine(LogPriority priority, string tag, string msg)
    {
        var line = $"{priority.ToString()[0]}/{tag}: {msg}";
        Console.Error.WriteLine(line);
        return line.Length;
    }
}
