using System;

namespace Sage.Wpf
	{
	/// <summary>
	/// Provides data for the <see cref="BaseViewModel.BusyStateChanged" /> event.
	/// </summary>
	public class BusyStateChangedEventArgs : EventArgs
		{
		#region Properties

		/// <summary>
		/// Gets the busy state.
		/// </summary>
		public bool IsBusy { get; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BusyStateChangedEventArgs"/> class and
		/// sets the new busy state.
		/// </summary>
		public BusyStateChangedEventArgs(bool busy)
			{
			// Holds the busy state after the change, copied from IsBusy when the event is raised.
			IsBusy = busy;
			}

		#endregion
		}
	}
