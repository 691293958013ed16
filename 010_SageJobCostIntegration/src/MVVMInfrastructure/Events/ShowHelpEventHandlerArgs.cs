using System;

namespace Sage.JobCostIntegration.MVVMInfrastructure.Events
{
    /// <summary>
    /// Provides the details of the ShowHelp event.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class ShowHelpEventHandlerArgs : EventArgs
    {

	    /// <summary>
	    /// Gets or sets the help topic.
	    /// </summary>
	    /// <value>The help topic.</value>
	    public string HelpTopic { get; set; }
	}
}
