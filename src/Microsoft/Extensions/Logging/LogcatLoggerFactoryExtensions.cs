/*
 * Registers a provider that writes to Android Logcat on a logging builder, with default or
 * caller-filled options, and returns the same builder so calls can be chained.
 */
using System;
using JetBrains.Annotations;
using WelbeBex.Logging;

namespace Microsoft.Extensions.Logging;

[PublicAPI]
public static class LogcatLoggerFactoryExtensions
{
    public static ILoggingBuilder AddLogcat(this ILoggingBuilder builder)
    {
        builder.AddLogcat(_ =>
        {
            // default configuration
        });
        return builder;
    }

    public static ILoggingBuilder AddLogcat(
        this ILoggingBuilder builder,
        Action<LogcatLoggerOptions> configure)
    {
        if (configure is null)
            throw new ArgumentNullException(nameof(configure));

        var options = new LogcatLoggerOptions();
        // Runs once, at registration; the filled object is then shared by the provider and every
        // logger it creates.
        configure(options);

        builder.AddProvider(new LogcatLoggerProvider(options));
        return builder;
    }
}
