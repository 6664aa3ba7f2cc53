/*
 * Hands out one Logcat logger per category name and caches them in a concurrent dictionary, so
 * repeated or parallel requests for a category return the stored instance, all sharing this
 * provider's options.
 */
using System.Collections.Concurrent;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;

namespace WelbeBex.Logging;

[PublicAPI]
[ProviderAlias("Logcat")]
public class LogcatLoggerProvider : ILoggerProvider
{
    private readonly LogcatLoggerOptions options;

    private readonly ConcurrentDictionary<string, LogcatLogger> loggers = new();

    public LogcatLoggerProvider(LogcatLoggerOptions options)
    {
        this.options = options;
    }

    public ILogger CreateLogger(string categoryName) =>
        loggers.GetOrAdd(
            categoryName,
            new LogcatLogger(
                categoryName,
                options));

    public void Dispose()
    {
        // nothing to dispose
    }
}
