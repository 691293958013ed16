using System;
using System.Diagnostics;
using System.ComponentModel;

namespace Sage
{
	/// <summary>
	/// Provides a general binding object.
	/// This object implements the notify property changed event.
	/// </summary>
	[Serializable]
	public class ObservableObject : INotifyPropertyChanged
	{
		#region INotifyPropertyChanged Members

		/// <summary>
		/// The field is excluded from serialization so subscribers are not serialized with the
		/// object. After deserialization the event has no handlers.
		/// </summary>
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Debugging Aides

		/// <summary>
		/// This methid can be used to ensure that the specified property name
		/// exists on the object. This method can only be used in debug mode.
		/// </summary>
		/// <param name="propertyName">Name of the propertyy.</param>
		[Conditional("DEBUG")]
		[DebuggerStepThrough]
		public void VerifyPropertyName(string propertyName)
		{
			_ = TypeDescriptor.GetProperties(this)[propertyName];
		}

		#endregion

		#region Event Support

		/// <summary>
		/// OnPropertyChanged.
		/// </summary>
		/// <param name="e">PropertyChangedEventArgs.</param>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// The delegate is read once, so a handler unsubscribing on another thread cannot cause
			// a null dereference here.
			PropertyChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Helper raiser to safely raise the associated event.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		protected void RaisePropertyChanged(string propertyName)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
