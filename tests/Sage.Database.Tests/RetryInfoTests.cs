/*
 * Exercises RetryInfo with a call counter. A failing call is repeated while the predicate accepts
 * the exception and the retry limit allows, with a wait between attempts, and otherwise the
 * exception is rethrown. The constructor's argument checks are verified through their messages.
 */
using System;
using System.Diagnostics;
using DorriVia.Data;
using Xunit;

public class RetryInfoTests
{
    [Fact]
    public void RetriesWaitAtLeastMinimumUntilTheCallSucceeds()
    {
        var retry = new RetryInfo(3, TimeSpan.FromMilliseconds(30), TimeSpan.FromMilliseconds(40));
        int calls = 0;
        var watch = Stopwatch.StartNew();

        // Two timeouts then a success mean two waits of at least 30 ms, hence the 60 ms lower
        // bound, and the third call's count is returned.
        int result = retry.PerformFunctionWithRetry(() => ++calls < 3 ? throw new TimeoutException() : calls, e => e is TimeoutException);

        Assert.Equal(3, result);
        Assert.True(watch.ElapsedMilliseconds >= 60);
    }

    [Theory]
    [InlineData(2, true, 3)]
    [InlineData(0, true, 1)]
    [InlineData(5, false, 1)]
    public void FailureIsRethrownAtTheLimitOrWhenNotRetryable(int maximumRetryCount, bool retryable, int expectedCalls)
    {
        // Zero waits keep these cases fast. Calls number one plus the limit when the exception is
        // retryable (2 gives 3), and only one when the predicate refuses.
        var retry = new RetryInfo(maximumRetryCount, TimeSpan.Zero, TimeSpan.Zero);
        int calls = 0;

        Assert.Throws<TimeoutException>(() => retry.PerformActionWithRetry(() => { calls++; throw new TimeoutException(); }, e => retryable));
        Assert.Equal(expectedCalls, calls);
    }

    [Fact]
    public void BadWaitsAreRefusedWithTheirArgumentNames()
    {
        // A minimum above the maximum, or a negative multiplier, is refused, and the message names
        // the offending parameter.
        var minAboveMax = Assert.Throws<ArgumentException>(() => new RetryInfo(1, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(1)));
        var negative = Assert.Throws<ArgumentException>(() => new RetryInfo(1, TimeSpan.Zero, TimeSpan.Zero, -1));

        Assert.Contains("minimumWait", minAboveMax.Message);
        Assert.Contains("previousWaitMultiplier", negative.Message);
    }
}
