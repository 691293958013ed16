/*
 * Holds a notes text and a flag for whether it may be edited, for the notes view. Each setter
 * raises a change notification so the bindings refresh.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using System.Windows;
using System.Dynamic;
using System.Windows.Controls;
using renlaVio.Bridge.Common.Properties;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// Defines default instance creation comportment
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(AddNotesViewModel))]
    public class AddNotesViewModel : ViewModelBase<IAddNotesView>
    {
        #region Constructor

        /// <summary>
        /// Only the view is injected. With NonShared creation each import gets a new instance, so
        /// notes never carry over between dialogs.
        /// </summary>
        [ImportingConstructor]
        public AddNotesViewModel(IAddNotesView view)
            : base(view)
        {
        }

        #endregion

        #region Methods

        #endregion

        #region Properties

        /// <summary>
        /// Stays null until a caller or a binding sets it.
        /// </summary>
        private string _notes;

        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                RaisePropertyChanged(() => Notes);
            }
        }

        private bool _isNotesEditable;

        public bool IsNotesEditable
        {
            get { return _isNotesEditable; }
            set
            {
                _isNotesEditable = value;
                RaisePropertyChanged(() => IsNotesEditable);
            }
        }

        #endregion
    }
}
