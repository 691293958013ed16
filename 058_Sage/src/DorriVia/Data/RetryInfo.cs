using System;
using System.Globalization;
using Sage.Database.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Data object that provides information for performing retries.
    /// </summary>
    public sealed class RetryInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RetryInfo"/> class.
        /// </summary>
        /// <param name="maximumRetryCount">The maximum retry count.</param>
        /// <param name="minimumWait">The minimum wait.</param>
        /// <param name="maximumWait">The maximum wait.</param>
        /// <remarks>Assigns <paramref name="maximumRetryCount"/> to <see cref="MaximumRetryCount"/>,
        /// <paramref name="minimumWait"/> to <see cref="MinimumWait"/>,
        /// <paramref name="maximumWait"/> to <see cref="MaximumWait"/>,
        /// and 0 to <see cref="PreviousWaitMultiplier"/>.</remarks>
        /// <exception cref="ArgumentException">
        ///   <para>
        ///   <paramref name="minimumWait"/> &gt; <paramref name="maximumWait"/>.
        ///   </para>
        /// </exception>
        public RetryInfo(
                            int maximumRetryCount,
                            TimeSpan minimumWait,
                            TimeSpan maximumWait)
            : this(maximumRetryCount, minimumWait, maximumWait, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RetryInfo"/> class.
        /// </summary>
        /// <param name="maximumRetryCount">The maximum retry count.</param>
        /// <param name="minimumWait">The minimum wait.</param>
        /// <param name="maximumWait">The maximum wait.</param>
        /// <param name="previousWaitMultiplier">The previous wait multiplier.</param>
        /// <exception cref="ArgumentException">
        ///   <para>
        ///   <paramref name="minimumWait"/> &gt; <paramref name="maximumWait"/>.
        ///   </para>
        ///   <para>-or-</para>
        ///   <para>
        ///   <paramref name="previousWaitMultiplier"/> &lt; 0.
        ///   </para>
        /// </exception>
        public RetryInfo(
            int maximumRetryCount,
            TimeSpan minimumWait,
            TimeSpan maximumWait,
            double previousWaitMultiplier)
        {
            // Equal minimum and maximum waits are allowed, and the random part of each wait is
            // then zero.
            if (minimumWait > maximumWait)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.ArgumentOneGreaterThanArgumentTwoExceptionMsg, "minimumWait", "maximumWait"));
            }

            if (previousWaitMultiplier < 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.ArgumentLessThanZeroExceptionMsg, "previousWaitMultiplier"));
            }

            // The retry count is not validated. With zero or a negative value, the first failure
            // is rethrown straight away.
            MaximumRetryCount = maximumRetryCount;

            MinimumWait = minimumWait;

            MaximumWait = maximumWait;

            PreviousWaitMultiplier = previousWaitMultiplier;
        }

        /// <summary>
        /// Gets the maximum retry count.
        /// </summary>
        /// <value>The maximum retry count.</value>
        public int MaximumRetryCount { get; }

        /// <summary>
        /// Gets the minimum wait.
        /// </summary>
        /// <value>The minimum wait.</value>
        public TimeSpan MinimumWait { get; }

        /// <summary>
        /// Gets the maximum wait.
        /// </summary>
        /// <value>The maximum wait.</value>
        public TimeSpan MaximumWait { get; }

        /// <summary>
        /// Gets the previous wait multiplier.
        /// </summary>
        /// <value>The previous wait multiplier.</value>
        public double PreviousWaitMultiplier { get; }

        /// <summary>
        /// Performs the action with retry.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="retryFunction">The retry function.</param>
        internal void PerformActionWithRetry(Action action, Func<Exception, bool> retryFunction)
        {
            // The action is wrapped to return a dummy 0 so that one retry loop serves both actions
            // and functions.
            PerformFunctionWithRetry<int>(() =>
                {
                    action();
                    return 0;
                },
                retryFunction);
        }

        /// <summary>
        /// Performs the function with retry.
        /// </summary>
        /// <typeparam name="TResult">The type of the T result.</typeparam>
        /// <param name="function">The function.</param>
        /// <param name="retryFunction">The retry function.</param>
        /// <returns>Return value from the Func</returns>
        internal TResult PerformFunctionWithRetry<TResult>(
            Func<TResult> function,
            Func<Exception, bool> retryFunction)
        {
            int retryCount = 0;
            TimeSpan lastWait = TimeSpan.Zero;
            TResult returnValue;

            while (true)
            {
                try
                {
                    returnValue = function();
                    break;
                }
                catch (Exception exception)
                {
                    // The count is checked before retryFunction, so retryFunction is not called
                    // once the limit is reached. Total attempts are at most MaximumRetryCount + 1.
                    if ((retryCount >= MaximumRetryCount) || (!retryFunction(exception)))
                    {
                        //// rethrow if we've exceeded the number of retries
                        //// or the retry function says we shouldn't try again
                        throw;
                    }

                    retryCount++;
                    // A new generator is seeded from the tick count on each retry.
                    var random = new Random(Environment.TickCount);

                    // lastWait holds the wait that was actually slept, so the multiplier compounds
                    // across retries.
                    System.Threading.Thread.Sleep(lastWait = CalculateWaitTime(lastWait, random));
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Calculates the wait time.
        /// </summary>
        /// <param name="previousWait">The previous wait.</param>
        /// <param name="random">The random number generator.</param>
        /// <returns>A <see cref="TimeSpan"/> </returns>
        private TimeSpan CalculateWaitTime(TimeSpan previousWait, Random random)
        {
            // Example: with minimum 100 ms, maximum 500 ms, multiplier 2 and a previous wait of
            // 300 ms, the random part is 0 to 400 ms and the next wait falls between 700 and 1100
            // ms.
            double randomWaitTime = (random.NextDouble() * (MaximumWait.TotalMilliseconds - MinimumWait.TotalMilliseconds));

            //// Exponentially increase the wait based on the time the last wait took.
            double previousWaitTime = previousWait.TotalMilliseconds * PreviousWaitMultiplier;

            TimeSpan nextWaitTime = MinimumWait + TimeSpan.FromMilliseconds(randomWaitTime) + TimeSpan.FromMilliseconds(previousWaitTime);

            // This clamps to zero because Thread.Sleep rejects negative spans other than -1 ms.
            if (nextWaitTime < TimeSpan.Zero)
            {
                nextWaitTime = TimeSpan.Zero;
            }

            return nextWaitTime;
        }
    }
}
