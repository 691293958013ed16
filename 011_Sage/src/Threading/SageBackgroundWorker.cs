using System;
using System.Threading;
using System.ComponentModel;
using System.Globalization;

namespace Sage.Threading
{
	/// <summary>
	/// A specialized form of a background worker that simplifies the boilerplate used to run work in the background.
	/// Subclasses should inherit this class and override the OnPerformBackgroundWork etc.
	/// </summary>
	public class SageBackgroundWorker : IDisposable
	{
		private BackgroundWorker worker;
		/// <summary>
		/// Exists only while StartWorker(true) is blocking. The DoWork handler signals it.
		/// </summary>
		ManualResetEvent eventLock;
		bool disposed = false;

		/// <summary>
		/// Creates a new worker.
		/// </summary>
		protected SageBackgroundWorker()
		{
		}

		#region Events
		/// <summary>
		/// Event that is fired when the background work is complete.
		/// </summary>
		public event EventHandler<RunWorkerCompletedEventArgs> WorkCompleted;
		/// <summary>
		/// Event that is fired before any of the overridable methods are called within the OnPerformBackgroundWork.
		/// </summary>
		public event EventHandler<DoWorkEventArgs> PrePerformBackgroundWork;
		/// <summary>
		/// Event that is fired after any of the overridable methods are called within the OnPerformBackgroundWork.
		/// </summary>
		public event EventHandler<DoWorkEventArgs> PostPerformBackgroundWork;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the error if one was detected during processing. This initializes to null and will be set to a non-null value
		/// before the WorkCompleted event is fired.
		/// </summary>
		public Exception Error { get; protected set; }

		/// <summary>
		/// Gets a value indicating if this instance has had an error during processing.
		/// </summary>
		public bool HasError { get { return Error != null; } }

		/// <summary>
		/// Gets a value indicating if this instance is currently running
		/// </summary>
		public bool IsRunning { get { return worker != null && worker.IsBusy && !worker.CancellationPending; } }
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Disposes of the class.
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Cancels the work.
		/// </summary>
		public void Cancel()
		{
			if(IsRunning)
			{
				worker.CancelAsync();
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Starts the background processing.
		/// </summary>
		public void StartWorker()
		{ 
			this.StartWorker(false);
		}
		
		/// <summary>
		/// Starts the background processing, the waitForCompletion flag should be set to true
		/// if you want to wait for the processing to complete and only if this new task will tie up
		/// a gui thread synchronously, (thereby preventing gui updates).
		/// </summary>
		/// <param name="waitForCompletion"></param>
		public void StartWorker(bool waitForCompletion)
		{
			// The event must exist before RunWorkerAsync, because the DoWork handler checks it in
			// its finally block to release the waiting caller.
			if (waitForCompletion)
			{
				this.eventLock = new ManualResetEvent(false);
			}

			// Each start creates a fresh BackgroundWorker and replaces the reference to any
			// earlier one.
			worker = new BackgroundWorker();
			worker.WorkerSupportsCancellation = true;
			worker.DoWork += BackgroundWorkerDoWork;
			worker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
			// BackgroundWorker raises RunWorkerCompleted through the SynchronizationContext
			// captured here. On a UI thread, completion therefore runs only after this thread
			// returns to its message loop.
			worker.RunWorkerAsync();

			if (eventLock != null)
			{
				try
				{
					// Returns once DoWork has finished, whether it succeeded or threw.
					// OnRunWorkerCompleted and WorkCompleted have not run yet at that point.
					eventLock.WaitOne();
				}
				catch (AbandonedMutexException ex)
				{
					string msg = string.Format(CultureInfo.InvariantCulture, "*** Background worker has been abandoned.\n\nMessage: {0}", ex.Message);
				}
				catch (InvalidOperationException ex)
				{
					string msg = string.Format(CultureInfo.InvariantCulture, "*** Background worker has experienced an invalid operation.\n\nMessage: {0}", ex.Message);
				}
				finally
				{
					// Cleared so that a later StartWorker(false) neither waits on nor signals this
					// event.
					if (eventLock != null)
					{
						eventLock.Dispose();
						eventLock = null;
					}
				}
			}
		}

		/// <summary>
		/// This method should be overridden by subclasses to perform workk in the background.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnPerformBackgroundWork(DoWorkEventArgs e) { }
		/// <summary>
		/// This method is called before the WorkCompleted event is fired and should be overriden
		/// by subclasses to perform any kind of post processing that is needed.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e) { }
		#endregion

		#region Protected Methods
		/// <summary>
		/// Called to perform the work - this is called within the BackgroundWorker's DoWork event.
		/// It manages setting up the common things. Inheritors are expected to implement the virtual 
		/// OnPerformBackgroundWork method.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// The pre and post handlers run on the worker thread, not on the thread that
				// called StartWorker.
				if (this.PrePerformBackgroundWork != null)
				{
					this.PrePerformBackgroundWork(this, e);
				}

				// Cancel only sets CancellationPending. The override must poll it and set e.Cancel
				// itself to stop early.
				this.OnPerformBackgroundWork(e);

				if (this.PostPerformBackgroundWork != null)
				{
					this.PostPerformBackgroundWork(this, e);
				}
				e.Result = true;
			}
			catch (Exception ex)
			{
				// Error is recorded before rethrowing, so it is set by the time WorkCompleted
				// runs. The rethrow also surfaces as RunWorkerCompletedEventArgs.Error.
				this.Error = ex;
				e.Result = false;
				throw;
			}
			finally
			{
				// Signalled in finally so a waiting caller is released even when the work throws.
				if (eventLock != null)
				{
					eventLock.Set();
				}
			}
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Called when the background work is completed, it calls the virtual OnRunWorkerCompleted.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// After Dispose, the completion callbacks are skipped so handlers never run against a
			// disposed instance.
			if (disposed)
			{
				return;
			}

			this.OnRunWorkerCompleted(e);

			if (this.WorkCompleted != null)
			{
				this.WorkCompleted(this, e);
			}
		}

		/// <summary>
		/// Actually performs the dispose of the class.
		/// </summary>
		/// <param name="disposing"></param>
		void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// Dispose managed resources.
					if (worker != null)
					{
						if (worker.IsBusy)
						{
							// CancelAsync only requests a stop. The work may still be running
							// after Dispose returns.
							this.worker.CancelAsync();
						}

						this.worker.Dispose();
						this.worker = null;
					}

					if (this.eventLock != null)
					{
						this.eventLock.Dispose();
						this.eventLock = null;
					}
				}
				// Note disposing has been done.
				disposed = true;
			}
		}
		#endregion

	}
}
