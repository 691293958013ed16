/*
 * Turns one assignment-listing menu entry into a call on the shell view model. The type passed at
 * construction decides, on Execute, whether a listing configuration is loaded, the current one is
 * saved, or the current one is deleted. The view model, the type and the optional configuration
 * are fixed for the command's lifetime, so one instance always performs the same action.
 */
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Common.Properties;

namespace renlaVio.Bridge.Application.Commands
{
    public class CustomAssignmentViewCommand : BarSubItemLinkModel
    {
        #region Attributes

        private readonly ShellViewModel _viewModel;
        private readonly CustomAssignmentViewCommandType _type;
        private readonly AssignmentListingConfiguration _assignmentListingConfiguration;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// The configuration can be left null for the save and delete types, which never read it.
        /// The modified-only and select types pass it to the view model.
        /// </summary>
        public CustomAssignmentViewCommand(ShellViewModel viewModel, CustomAssignmentViewCommandType type, AssignmentListingConfiguration assignmentListingConfiguration = null)
        {
            _viewModel = viewModel;
            _type = type;
            _assignmentListingConfiguration = assignmentListingConfiguration;
        }
        #endregion Constructors

        #region Methods

        public override void Execute(object parameter)
        {
            // A type not matched by any case does nothing.
            switch (_type)
            {
                // Changes the stored configuration in place, turning on assemblies, items and
                // modified automatic assignments and naming it with the audit label, then loads
                // it. Running the command again sets the same values.
                case CustomAssignmentViewCommandType.ModifiedAssignmentsOnly:
                    _assignmentListingConfiguration.IncludeAssemblies = true;
                    _assignmentListingConfiguration.IncludeItems = true;
                    _assignmentListingConfiguration.IncludeModifiedAutomaticAssignments = true;
                    _assignmentListingConfiguration.Name = Resources.AuditLabel;
                    _viewModel.LoadAssignmentListingConfiguration(_assignmentListingConfiguration);
                    break;
                case CustomAssignmentViewCommandType.SaveCurrentConfiguration:
                    _viewModel.SaveAssignmentListingConfiguration();
                    break;
                case CustomAssignmentViewCommandType.DeleteConfiguration:
                    _viewModel.DeleteAssignmentListingConfiguration();
                    break;
                case CustomAssignmentViewCommandType.SelectConfiguration:
                    _viewModel.LoadAssignmentListingConfiguration(_assignmentListingConfiguration);
                    break;
            }
        }

        #endregion Methods
    }
}
