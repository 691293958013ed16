namespace renlaVio.Bridge.Application.ViewModels
{
    using renlaVio.Bridge.Application.Views;
    using System.ComponentModel.Composition;

    /// <summary>
    /// The assignment detail (view) model for the assignment audit mode
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(AuditModeAssignmentDetailViewModel))]
    public class AuditModeAssignmentDetailViewModel : AssignmentDetailViewModel
    {
        /// <summary>
        /// This model is shared, so every import gets the same instance and its state.
        /// </summary>
        [ImportingConstructor]
        public AuditModeAssignmentDetailViewModel(IAssignmentDetailView view) : base(view)
        {
        }
    }
}
