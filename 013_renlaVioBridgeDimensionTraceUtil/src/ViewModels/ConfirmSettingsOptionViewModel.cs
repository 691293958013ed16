/*
 * Holds a two-way choice between updating all traces now and updating only new traces. The two
 * flags act as opposites once either is set: each setter writes the other flag as its negation and
 * raises change notifications for both, so bound controls stay in step. Both flags start false.
 */
using renlaVio.Bridge.DimensionTraceUtility.Views;
using System.ComponentModel.Composition;
using System.Waf.Applications;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    [Export(typeof(ConfirmSettingsOptionViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ConfirmSettingsOptionViewModel : ViewModelBase<IConfirmSettingsOption>
    {
        private bool _updateAllTracesNow = false;
        private bool _updateOnlyForNewTraces;

        [ImportingConstructor]
        public ConfirmSettingsOptionViewModel(IConfirmSettingsOption view)
            : base(view)
        {

        }

        public bool UpdateAllTracesNow
        {
            get
            {
                return this._updateAllTracesNow;
            }
            set
            {
                this._updateAllTracesNow = value;
                if (value)
                {
                    this._updateOnlyForNewTraces = false;
                }
                else
                {
                    this._updateOnlyForNewTraces = true;
                }
                // Both notifications are needed because the setter changes both backing fields
                // directly, bypassing the other setter so the two setters do not call each other.
                RaisePropertyChanged(() => this.UpdateAllTracesNow);
                RaisePropertyChanged(() => this.UpdateOnlyForNewTraces);
            }
        }

        public bool UpdateOnlyForNewTraces
        {
            get
            {
                return this._updateOnlyForNewTraces;
            }
            set
            {
                this._updateOnlyForNewTraces = value;
                if (value)
                {
                    this._updateAllTracesNow = false;
                }
                else
                {
                    this._updateAllTracesNow = true;
                }
                RaisePropertyChanged(() => this.UpdateAllTracesNow);
                RaisePropertyChanged(() => this.UpdateOnlyForNewTraces);
            }
        }

        /// <summary>
        /// This is false only before any setter has run, because after any set exactly one flag is
        /// true. For example, setting UpdateAllTracesNow to false makes UpdateOnlyForNewTraces
        /// true, so this returns true.
        /// </summary>
        internal bool CanClose()
        {
            return this.UpdateAllTracesNow || this.UpdateOnlyForNewTraces;
        }
    }
}
