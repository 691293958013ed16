namespace Sage.JobCostIntegration.MVVMInfrastructure.Events
{
    /// <summary>
    /// Represents the method that handles the CloseView event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">The event data.</param>
    /// <seealso cref="object" />
    public delegate void CloseViewEventHandler(object sender, CloseViewEventHandlerArgs args);

    /// <summary>
    /// Represents the method that handles the ShowHelp event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">The event data.</param>
    /// <seealso cref="object" />
    public delegate void ShowHelpEventHandler(object sender, ShowHelpEventHandlerArgs args);

    /// <include file="Documentation/MVVMInfrastructure/Events.xml" path='docs/members[@name="SelectItemEventHandler"]/SelectItemEventHandler/*'/>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">The event data.</param>
	public delegate void SelectItemEventHandler(object sender, SelectItemEventHandlerArgs args);
}
