using System;

namespace Sage.Wpf
	{
	/// <summary>
	/// Provides data for the <c>StateChanged</c> event.
	/// </summary>
	public class ModelStateChangedEventArgs : EventArgs
		{
		#region Properties

		/// <summary>
		/// Gets the old model state.
		/// </summary>
		public ModelState OldState { get; }

		/// <summary>
		/// Gets the new model state.
		/// </summary>
		public ModelState NewState { get; }

		#endregion // Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelStateChangedEventArgs"/> class and
		/// sets the old and new model states.
		/// </summary>
		public ModelStateChangedEventArgs(ModelState oldState, ModelState newState)
			{
			// Both states are stored as given. Nothing compares them, so a handler may receive
			// equal old and new values.
			OldState = oldState;
			NewState = newState;
			}
		#endregion // Constructors
		}
	}
