using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Sage.Threading.Tasks
{
	public static class TaskHelper
	{
		/// <summary>
		/// Starts the specified function on a Task in a way that is safe for invoking from the UI thread binding (WPF and WinForm). 
		/// </summary>
		/// <typeparam name="TResult">The type of the result from the function.</typeparam>
		/// <param name="func">The function to invoke in the task.</param>
		/// <param name="callback">The callback that receives the async task result.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException">Is thrown if either <paramref name="func"/> or <paramref name="callback"/> are null.</exception>
		public static Task<TResult> StartOnTask<TResult>(Func<TResult> func, Action<Task<TResult>> callback)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			if (callback == null)
			{
				throw new ArgumentNullException(nameof(callback));
			}

			var task = new Task<TResult>(func); 
			// FromCurrentSynchronizationContext throws when there is no current context, hence the
			// check. On a UI thread the callback is posted back to that thread; otherwise it runs
			// on the default scheduler.
			var uiScheduler = SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : null;
			if (uiScheduler != null)
			{
				// The callback runs whether func succeeded, faulted or was canceled, so it must
				// inspect the task it receives.
				task.ContinueWith(callback, uiScheduler);
			}
			else
			{
				task.ContinueWith(callback);
			}

			task.Start();
			return task;
		}

		/// <summary>
		/// Gets the result from the task passed in disposing of the task, potentially throwing an exception from the underlying task. 
		/// </summary>
		/// <typeparam name="TResult">The type of the result from the task.</typeparam>
		/// <param name="task">The task to get the result from.</param>
		/// <returns>The result of the task.</returns>
		/// <exception cref="ArgumentNullException">Is thrown if <paramref name="task"/> is null.</exception>
		/// <exception cref="AggregateException">Is thrown if the task contains multiple exceptions. If only a single exception is contained within the task, the exception is unwrapped.</exception>
		public static TResult GetResultAndDispose<TResult>(Task<TResult> task)
		{
			if (task == null)
			{
				throw new System.ArgumentNullException(nameof(task));
			}

			using (task)
			{
				try
				{
					// Result blocks until the task finishes.
					return task.Result;
				}
				catch (AggregateException ex) when (ex.InnerExceptions.Count == 1)
				{
					// Rethrows the single inner exception with its original stack trace. The throw
					// that follows is never reached. With several inner exceptions, the
					// AggregateException propagates unchanged.
					ExceptionDispatchInfo.Capture(ex.InnerExceptions[0]).Throw();
					throw;
				}
			}
		}
		
		/// <summary>
		/// Performs the wait for asynchronous task synchronously.
		/// </summary>
		/// <param name="asynchronousAction">The asynchronous action to perform.</param>
		public static void WaitForAsyncTaskSynchronously(System.Action asynchronousAction)
		{
			// The action runs on the default scheduler while the caller blocks. Its exceptions
			// arrive wrapped in an AggregateException from Wait.
			using (var task = new Task(asynchronousAction))
			{
				task.Start();
				task.Wait();
			}
		}
	}
}
