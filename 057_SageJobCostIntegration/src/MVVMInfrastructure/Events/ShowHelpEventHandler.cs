/*
 * Delegate and arguments that carry a help topic string to the handler of a help request.
 */
namespace Sage.JobCostIntegration.MVVMInfrastructure.Events
{
    using System;

    public delegate void ShowHelpEventHandler(object sender, ShowHelpEventHandlerArgs args);

    public class ShowHelpEventHandlerArgs : EventArgs
    {
        public String HelpTopic { get; set; }
    }
}
