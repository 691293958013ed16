using System;

namespace Sage.JobCostIntegration.MVVMInfrastructure.Events
{
    /// <summary>
    /// Provides the details of the CloseViewEvent event.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class CloseViewEventHandlerArgs : EventArgs
    {

	    /// <summary>
	    /// Gets or sets a value indicating whether [dialog result].
	    /// </summary>
	    /// <value><c>true</c> if [dialog result]; otherwise, <c>false</c>.</value>
	    public bool DialogResult { get; set; }
	}
}
