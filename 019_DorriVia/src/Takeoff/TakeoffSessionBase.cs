using System;
using System.ComponentModel;
using DorriVia.Data;
using DorriVia.Resources;

namespace DorriVia.Takeoff
{
	/// <summary>
	/// Design elements shared across takeoff sessions.
	/// </summary>
	public abstract class TakeoffSessionBase : IDisposable
	{
		/// <summary>
		/// Fails on a null or disposed cache, or one that already has a session, before attaching
		/// anything.
		/// </summary>
		internal TakeoffSessionBase(TakeoffSessionCache cache)
		{
			if (cache == null)
			{
				throw new ArgumentNullException(nameof(cache));
			}
			if (cache.IsDisposed)
			{
				throw new ArgumentException(Strings.TakeoffSessionCacheArgumentDisposed, nameof(cache));
			}
			if (cache.AttachedTakeoffSession != null)
			{
				throw new ArgumentException(Strings.TakeoffSessionAlreadyAttachedToCacheErrorMsg, nameof(cache));
			}

			// A cache holds at most one session; the check above rejects a second attach until
			// this one is disposed.
			cache.AttachedTakeoffSession = this;
			Cache = cache;
		}
		/// <summary>
		/// Gets whether this object has been disposed.
		/// </summary>
		public bool IsDisposed { get; private set; }
		/// <summary>
		/// Returns the estimate connection info set in the session cache
		/// </summary>
		public EstimateConnectionInfo EstimateConnectionInfo => Cache.EstimateConnectionInfo;
		/// <summary>
		/// Returns the standard db connection info set in the session cache.
		/// </summary>
		public StandardDBConnectionInfo StandardDBConnectionInfo => Cache.StandardDBConnectionInfo;
		internal TakeoffSessionCache Cache { get; }
		/// <summary>
		/// Returns the estimate cover page set in the session cache.
		/// </summary>
		protected CoverPageInfoEntity EstimateCoverPageInfo => Cache.EstimateCoverPageInfo;
		/// <summary>
		/// Returns the standard db link entity for this estimate's standard database from the estimate cover page.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected StandardDBLinkEntity StandardDBLink => Cache.StandardDBLink;
		/// <summary>
		/// Dispose determines any resource disposal when this object is disposed.
		/// </summary>
		public virtual void Dispose()
		{
			if (IsDisposed)
			{
				return;
			}
			// Detaching frees the cache so a new session can attach to it; the flag makes repeated
			// Dispose calls do nothing.
			Cache.AttachedTakeoffSession = null;
			IsDisposed = true;
		}
		/// <summary>
		/// Evaluates the variables accessible to this takeoff session.
		/// </summary>
		public void EvaluateVariables()
		{
			VerifyNotDisposed();
			// Without standard database connection info there is nothing to evaluate, so the call
			// quietly returns instead of reaching the derived session.
			if (StandardDBConnectionInfo == null)
			{
				return;
			}
			DoEvaluateVariables();
		}
		/// <summary>
		/// This is a protected overide that allows the implementer to evaluate and append variables accessible to this takeoff session.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected abstract void DoEvaluateVariables();
		/// <summary>
		/// This is a protected method that throws an exception if the instance has been disposed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected void VerifyNotDisposed()
		{
			if (IsDisposed)
			{
				// Reports the runtime type name, so the message names the derived session class.
				throw new ObjectDisposedException(GetType().Name);
			}
		}
	}
}
