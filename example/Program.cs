/*
 * Builds a logger factory that passes every level from Trace upward to logcat, with the Shop.Ui.
 * tag prefix option set, then logs four entries at rising levels.
 */
using System;
using Microsoft.Extensions.Logging;

using var factory = LoggerFactory.Create(builder => builder
    .SetMinimumLevel(LogLevel.Trace)
    .AddLogcat(options => options.RemoveTagPrefixes = ["Shop.Ui."]));

var logger = factory.CreateLogger("Shop.Ui.Checkout");
logger.LogTrace("Cart opened");
logger.LogInformation("Order {OrderId} placed", 42);
logger.LogWarning("Low stock");
logger.LogError(new InvalidOperationException("Payment declined"), "Order {OrderId} failed", 43);
