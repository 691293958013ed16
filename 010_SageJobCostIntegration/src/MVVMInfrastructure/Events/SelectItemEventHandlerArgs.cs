using System;

namespace Sage.JobCostIntegration.MVVMInfrastructure.Events
{
    /// <include file="Documentation/MVVMInfrastructure/Events.xml" path='docs/members[@name="SelectItemEventHandlerArgs"]/SelectItemEventHandlerArgs/*'/>
    public class SelectItemEventHandlerArgs : EventArgs
    {
	    /// <summary>
	    /// Specifies which list the selected item is contained in.
	    /// </summary>
	    public enum ListType { Source, Destination }

	    /// <include file="Documentation/MVVMInfrastructure/Events.xml" path='docs/members[@name="SelectItemEventHandlerArgs"]/List/*'/>
	    public ListType List { get; set; }

	    /// <include file="Documentation/MVVMInfrastructure/Events.xml" path='docs/members[@name="SelectItemEventHandlerArgs"]/ItemIndex/*'/>
	    public int ItemIndex { get; set; }
	}
}
