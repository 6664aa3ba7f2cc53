/*
 * Writes log entries to Android Logcat. The constructor turns a category name into a tag. Each Log
 * call formats the message, picks a priority through the optional mapper or the built-in table,
 * appends any exception, and writes the entry. Scopes are accepted but ignored.
 */
using System;
using Android.Util;
using Microsoft.Extensions.Logging;

namespace WelbeBex.Logging;

public class LogcatLogger : ILogger
{
    private static readonly NoOpDisposable noOpDisposable = new();

    private readonly LogcatLoggerOptions options;
    private readonly string tag;

    internal LogcatLogger(string categoryName, LogcatLoggerOptions options)
    {
        // Only the first listed prefix that matches is stripped, so with prefixes { "App.",
        // "App.Ui." } the category "App.Ui.Main" becomes "Ui.Main".
        var tag = categoryName;
        foreach (var prefix in options.RemoveTagPrefixes)
        {
            if (tag.StartsWith(prefix))
            {
                tag = tag.Remove(0, prefix.Length);
                break;
            }
        }

        this.tag = tag;
        this.options = options;
    }

    public IDisposable BeginScope<TState>(TState state) => noOpDisposable;

    /// <summary>
    /// Every level except None counts as enabled; this class does no other level filtering.
    /// </summary>
    public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

    public void Log<TState>(
        LogLevel logLevel,
        EventId eventId,
        TState state,
        Exception? exception,
        Func<TState, Exception?, string> formatter)
    {
        if (!IsEnabled(logLevel))
            return;
        if (formatter is null)
            throw new ArgumentNullException(nameof(formatter));

        var message = formatter(state, exception);
        // An empty message drops the entry, even when an exception was passed.
        if (string.IsNullOrEmpty(message))
            return;

        var priority = options.LogLevelMapper is { } mapper
            ? mapper(logLevel)
            : ToAndroidLogLevel(logLevel);

        // The exception text follows the message after a blank line.
        if (exception is not null)
            message += $"{Environment.NewLine}{Environment.NewLine}{exception}";

        Android.Util.Log.WriteLine(priority, tag, message);
    }

    /// <summary>
    /// Error and Critical share one priority; any other value falls back to Info.
    /// </summary>
    private static LogPriority ToAndroidLogLevel(LogLevel logLevel) =>
        logLevel switch
        {
            LogLevel.Trace => LogPriority.Verbose,
            LogLevel.Debug => LogPriority.Debug,
            LogLevel.Information => LogPriority.Info,
            LogLevel.Warning => LogPriority.Warn,
            LogLevel.Error or LogLevel.Critical => LogPriority.Error,
            _ => LogPriority.Info,
        };

    private class NoOpDisposable : IDisposable
    {
        public void Dispose()
        {
            // does nothing
        }
    }
}
