using System;

namespace Sage
{
	/// <summary>
	/// Provides a general purpose Dispose-based cleanup helper.
	/// </summary>
	public sealed class AutoCleanup : IDisposable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AutoCleanup"/> class.
		/// This version of the constructor allows both setup and cleanup code to be passed to the 
		/// constructor. The <paramref name="executeOnConstruct"/> is executed immediately, the
		/// <paramref name="executeOnDispose"/> is stored and executed from <see cref="Dispose()"/>.
		/// Both parameters are relative closures used to make this type more versatile.
		/// </summary>
		/// <param name="executeOnConstruct">The execute on construct.</param>
		/// <param name="executeOnDispose">The execute on dispose.</param>
		public AutoCleanup(Action executeOnConstruct, Action executeOnDispose)
		{
			// This runs before the dispose action is stored. If it throws, no instance is returned
			// and the dispose action never runs.
			if (executeOnConstruct != null)
			{
				executeOnConstruct();
			}

			ExecuteOnDispose = executeOnDispose;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AutoCleanup"/> class.
		/// The <paramref name="executeOnDispose"/> is stored and executed from <see cref="Dispose()"/>.
		/// </summary>
		/// <param name="executeOnDispose">The execute on dispose.</param>
		public AutoCleanup(Action executeOnDispose)
		{
			// A null action is allowed; Dispose then does nothing.
			ExecuteOnDispose = executeOnDispose;
		}

		#endregion

		#region Properties

		private Action ExecuteOnDispose { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting
		/// unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			if (disposed)
			{
				return;
			}

			// The flag is set only after the action returns. If the action throws, a later Dispose
			// call runs it again.
			if (ExecuteOnDispose != null)
			{
				ExecuteOnDispose();
			}

			disposed = true;
		}

		#endregion

		#region Fields

		private bool disposed;

		#endregion
	}
}
