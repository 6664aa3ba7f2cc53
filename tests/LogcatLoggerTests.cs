/*
 * Tests the logcat logger provider by redirecting standard error to an in-memory writer and
 * comparing the captured text with the exact lines expected in logcat's brief format. Most tests
 * build the logger through LoggerFactory with the minimum lowered to Trace, so the provider's own
 * rules alone decide what is written. Two tests create the provider directly. The constructor
 * swaps the writer in and Dispose restores it, and xUnit does both for each test instance, so each
 * test sees only its own output.
 */
using System;
using System.IO;
using System.Linq;
using Android.Util;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Xunit;

namespace WelbeBex.Logging.Tests;

/// <summary>
/// Reads what the library writes to standard error, which is process-wide, so every test stays in
/// this one class and none runs in parallel with another.
/// </summary>
public sealed class LogcatLoggerTests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so this holds the writer that was in
    /// place before the swap and lets Dispose put it back.
    /// </summary>
    private readonly TextWriter stderr = Console.Error;
    private readonly StringWriter written = new();

    public LogcatLoggerTests() => Console.SetError(written);

    public void Dispose() => Console.SetError(stderr);

    private static ILogger CreateLogger(string category, Action<ILoggingBuilder> add) =>
        LoggerFactory.Create(b => add(b.SetMinimumLevel(LogLevel.Trace))).CreateLogger(category);

    /// <summary>
    /// Adds Environment.NewLine after each line, as Console.Error.WriteLine does after each entry;
    /// an empty string yields a lone newline, which is how the blank line before exception text is
    /// expressed.
    /// </summary>
    private static string Lines(params string[] lines) =>
        string.Concat(lines.Select(line => line + Environment.NewLine));

    [Fact]
    public void AddLogcatTagsWithFullCategoryAndMapsEachLevel()
    {
        var logger = CreateLogger("App.Ui.Main", b => b.AddLogcat());

        foreach (var level in new[] { LogLevel.Trace, LogLevel.Debug, LogLevel.Information, LogLevel.Warning, LogLevel.Error, LogLevel.Critical })
            logger.Log(level, "{Level}", level);

        // Trace is expected as V, and Critical has no letter of its own, so it shares E with
        // Error.
        Assert.Equal(
            Lines("V/App.Ui.Main: Trace", "D/App.Ui.Main: Debug", "I/App.Ui.Main: Information",
                "W/App.Ui.Main: Warning", "E/App.Ui.Main: Error", "E/App.Ui.Main: Critical"),
            written.ToString());
    }

    [Fact]
    public void RemoveTagPrefixesStripsFirstMatchingPrefix()
    {
        // Prefixes are tried in list order, so App.Ui.Main loses App.Ui. rather than App.;
        // Other.Main matches neither prefix and keeps its full name.
        Action<ILoggingBuilder> add = b => b.AddLogcat(o => o.RemoveTagPrefixes = ["App.Ui.", "App."]);

        foreach (var category in new[] { "App.Ui.Main", "App.Net", "Other.Main" })
            CreateLogger(category, add).LogInformation("hi");

        Assert.Equal(Lines("I/Main: hi", "I/Net: hi", "I/Other.Main: hi"), written.ToString());
    }

    [Fact]
    public void LogLevelMapperReplacesDefaultMapping()
    {
        // This mapper ignores the level, so an Information entry is expected under W.
        CreateLogger("Cat", b => b.AddLogcat(o => o.LogLevelMapper = _ => LogPriority.Warn)).LogInformation("hi");

        Assert.Equal(Lines("W/Cat: hi"), written.ToString());
    }

    [Fact]
    public void AddLogcatWithNullConfigureThrows() =>
        Assert.Throws<ArgumentNullException>(() => LoggerFactory.Create(b => b.AddLogcat(null!)));

    [Fact]
    public void ProviderCachesOneLoggerPerCategory()
    {
        var provider = new LogcatLoggerProvider(new LogcatLoggerOptions());

        Assert.Same(provider.CreateLogger("A"), provider.CreateLogger("A"));
        Assert.NotSame(provider.CreateLogger("A"), provider.CreateLogger("B"));
    }

    [Fact]
    public void FilterRuleNamingLogcatAliasAppliesToProvider()
    {
        // The rule names the provider by its alias and raises its minimum to Warning, so the
        // Information entry should be dropped.
        var logger = CreateLogger("Cat", b => b.AddLogcat().Services.Configure<LoggerFilterOptions>(o =>
            o.Rules.Add(new LoggerFilterRule("Logcat", null, LogLevel.Warning, null))));

        logger.LogInformation("held");
        logger.LogWarning("passed");

        Assert.Equal(Lines("W/Cat: passed"), written.ToString());
    }

    [Fact]
    public void ExceptionTextFollowsMessageAfterBlankLine()
    {
        CreateLogger("Cat", b => b.AddLogcat()).LogError(new InvalidOperationException("boom"), "failed");

        // The exception was never thrown, so its text has no stack trace and is just its type and
        // message.
        Assert.Equal(
            Lines("E/Cat: failed", "", "System.InvalidOperationException: boom"),
            written.ToString());
    }

    [Fact]
    public void EmptyMessageAndLevelNoneWriteNothing()
    {
        var logger = CreateLogger("Cat", b => b.AddLogcat());

        logger.LogError(new InvalidOperationException("boom"), "");
        logger.Log(LogLevel.None, "none");

        // None counts as disabled, and an empty message writes nothing even when an exception is
        // attached.
        Assert.False(logger.IsEnabled(LogLevel.None));
        Assert.Empty(written.ToString());
    }

    [Fact]
    public void NullFormatterThrows()
    {
        var logger = new LogcatLoggerProvider(new LogcatLoggerOptions()).CreateLogger("Cat");

        Assert.Throws<ArgumentNullException>(
            () => logger.Log(LogLevel.Information, default, "state", null, null!));
    }

    [Fact]
    public void EntryInsideScopeIsWrittenWithoutScope()
    {
        var logger = CreateLogger("Cat", b => b.AddLogcat());

        using (logger.BeginScope("scope"))
            logger.LogInformation("inside");

        Assert.Equal(Lines("I/Cat: inside"), written.ToString());
    }
}
