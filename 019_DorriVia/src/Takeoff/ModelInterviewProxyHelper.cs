/*
 * Holds one model-interview proxy, built when the helper is created, and runs caller code against
 * it under a shared database lock; the Action overload routes through the generic one, and calls
 * after Dispose throw ObjectDisposedException.
 */
using DorriVia.Data;
using System;

namespace DorriVia.Takeoff
{
	internal sealed class ModelInterviewProxyHelper : IDisposable
	{
		private IModelInterviewProxy proxy = DBService.BuildModelInterviewProxy();

        // Explicit dispose
        public void Dispose()
		{
			if (proxy != null)
			{
				proxy.Dispose();
				// Clearing the field makes a second Dispose do nothing.
				proxy = null;
			}
		}

		internal void UseProxy(Action<IModelInterviewProxy> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			UseProxy(p =>
			{
				action(p);
				// The discarded zero lets the action reuse the generic overload's checks and lock.
				return 0;
			});
		}

		internal T UseProxy<T>(Func<IModelInterviewProxy, T> func)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			if (proxy == null)
			{
				throw new ObjectDisposedException(GetType().Name);
			}

			// Calls through every helper instance share this lock, so they run one at a time.
			lock (DBService.DatabaseProxySync)
			{
				return func(proxy);
			}
		}
	}
}
