/*
 * Holds Logcat logger settings; a null mapper selects the built-in priority table, and an empty
 * prefix list leaves tags as full category names.
 */
using System;
using Android.Util;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;

namespace WelbeBex.Logging;

[PublicAPI]
public class LogcatLoggerOptions
{
    public Func<LogLevel, LogPriority>? LogLevelMapper { get; set; }

    public string[] RemoveTagPrefixes { get; set; } = Array.Empty<string>();
}
