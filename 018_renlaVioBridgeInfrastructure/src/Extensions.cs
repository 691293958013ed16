/*
 * Extension helpers: a debouncer that runs an action on the WPF application dispatcher only once
 * calls have paused for the delay, and a splitter that cuts a list into fixed-size chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace renlaVio.Bridge.Infrastructure
{
	public static class Extensions
	{
		public static Action Debounce(this Action action, int milliseconds = 300)
		{
			// Shared by every call of the returned delegate, so each call can cancel the timer
			// started by the call before it.
			CancellationTokenSource lastCToken = null;

			return () => {
				//Cancel/dispose previous
				lastCToken?.Cancel();
				try
				{
					lastCToken?.Dispose();
				}
				catch
				{

				}

				var tokenSource = lastCToken = new CancellationTokenSource();

				// The token cancels this continuation, so within a burst of calls only the last
				// one's action runs.
				Task.Delay(milliseconds).ContinueWith(task => {
					try
					{
						Application.Current.Dispatcher.Invoke(()=>
						{
							action();
						});
					}
					catch
					{

					}
				}, tokenSource.Token);
			};
		}

        /// <summary>
        /// Groups by index / chunkSize: 5 items with size 2 give [0,1], [2,3], [4]; empty input
        /// gives an empty list, and a chunkSize of zero throws DivideByZeroException.
        /// </summary>
        public static List<List<T>> ChunkBy<T>(this List<T> source, int chunkSize)
        {
            return source
                .Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / chunkSize)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }
    }
}
