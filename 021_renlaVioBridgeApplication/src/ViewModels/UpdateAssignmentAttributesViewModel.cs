/*
 * Init copies a stored preference into a DTO that the dialog edits. SaveSettings writes selected
 * fields back to that stored preference and saves the shared settings. Init must run before
 * SaveSettings, and Result reads Cancel until SaveSettings completes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// Outcome of the dialog, read by the caller after it closes.
    /// </summary>
    public enum UpdateAssignmentAttributesResult
    {
        Cancel,
        OK
    }

    /// <summary>
    /// Lets the user review the change codes (description, assembly note, location, WBS codes)
    /// applied to modified assignments before they are submitted. The dialog edits a copy of the
    /// stored preference; OK writes the copy back to the user settings.
    /// </summary>
    [Export(typeof(UpdateAssignmentAttributesViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class UpdateAssignmentAttributesViewModel : ViewModelBase<IUpdateAssignmentAttributesView>
    {
        /// <summary>
        /// The live preference object; SaveSettings changes it in place.
        /// </summary>
        private AutoChangeCodePreference _preference;

        [ImportingConstructor]
        public UpdateAssignmentAttributesViewModel(IUpdateAssignmentAttributesView view) : base(view)
        {
        }

        /// <summary>
        /// The editable copy, replaced on each Init.
        /// </summary>
        public AutoChangeCodePreferenceDto AutoChangeCodePreference { get; private set; }

        public UpdateAssignmentAttributesResult Result { get; private set; }

        public void Init(AutoChangeCodePreference preference)
        {
            _preference = preference;
            // Resets the outcome so a reused instance starts as cancelled.
            Result = UpdateAssignmentAttributesResult.Cancel;
            // A null WBS collection becomes an empty copy.
            AutoChangeCodePreference = new AutoChangeCodePreferenceDto
            {
                EstSystemId = preference.EstSystemId,
                EstSystemName = preference.EstSystemName,
                AppendDescription = preference.AppendDescription,
                AssemblyNotes = preference.AssemblyNotes,
                LocationCode = preference.LocationCode,
                IsDescriptionRequired = preference.IsDescriptionRequired,
                IsAssemblyNotesRequired = preference.IsAssemblyNotesRequired,
                IsLocationRequired = preference.IsLocationRequired,
                IsWBSRequired = preference.IsWBSRequired,
                WbsCodePreferenceCollection = new ObservableCollection<WbsCodePreferenceDto>(
                    (preference.WbsCodePreferenceCollection ?? Enumerable.Empty<WbsCodePreference>().ToList())
                    .Select(wbs => new WbsCodePreferenceDto { Name = wbs.Name, Value = wbs.Value }))
            };
        }

        /// <summary>
        /// Writes the edited values back to the stored preference and saves the user settings.
        /// </summary>
        public void SaveSettings()
        {
            // Only these three fields and the WBS values are written back; the system fields and
            // required flags in the copy are ignored.
            _preference.AppendDescription = AutoChangeCodePreference.AppendDescription;
            _preference.AssemblyNotes = AutoChangeCodePreference.AssemblyNotes;
            _preference.LocationCode = AutoChangeCodePreference.LocationCode;
            // Values are matched by Name. A name found only in the copy is dropped, and with
            // duplicate names the first copy entry wins.
            foreach (var wbs in _preference.WbsCodePreferenceCollection ?? Enumerable.Empty<WbsCodePreference>().ToList())
            {
                var edited = AutoChangeCodePreference.WbsCodePreferenceCollection.FirstOrDefault(item => item.Name == wbs.Name);
                if (edited != null)
                    wbs.Value = edited.Value;
            }
            // Result becomes OK only after Save returns; if Save throws, it stays Cancel.
            ServiceLocatorHelper.Instance.BridgeSettings.Save();
            Result = UpdateAssignmentAttributesResult.OK;
        }
    }
}
