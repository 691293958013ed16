/*
 * Delegate and arguments by which a view model asks its view to close.
 */
namespace Sage.JobCostIntegration.MVVMInfrastructure.Events
{
    using System;

    public delegate void CloseViewEventHandler(object sender, CloseViewEventHandlerArgs args);

    public class CloseViewEventHandlerArgs : EventArgs
    {
        public Boolean DialogResult { get; set; }
    }
}
