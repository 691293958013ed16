/*
 * Delegate and arguments naming an item by its index and whether it sits in the source or
 * destination list.
 */
namespace Sage.JobCostIntegration.MVVMInfrastructure.Events
{
    using System;

    public delegate void SelectItemEventHandler(object sender, SelectItemEventHandlerArgs args);

    public class SelectItemEventHandlerArgs : EventArgs
    {
        public enum ListType { Source, Destination }
        public ListType List { get; set; }
        public int ItemIndex { get; set; }
    }
}
