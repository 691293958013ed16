/*
 * A modal window for choosing between two dimension takeoff units, "LFt" through btnFeet and "LMt"
 * through btnMetre, which remembers the last choice in a static property on the view model. On
 * load, that remembered unit checks the matching button. The button Checked handlers copy the unit
 * into the view model's DimensionTakeoffUnit. OK closes only once that unit is set, and closing
 * writes btnFeet's state back into the remembered unit.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using CommonServiceLocator;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.UILib;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for Select DimensionUnitSelectionView.xaml
    /// </summary>
    [Export(typeof(IDimensionUnitSelectionView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DimensionUnitSelectionView : DXWindow, IDimensionUnitSelectionView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DimensionUnitSelectionView()
        {
            InitializeComponent();

            // The owner is the first open HistoryMapping window. If none is open, Owner stays
            // null, which the Closing handler checks before calling Activate.
            foreach (Window item in Application.Current.Windows)
            {
                if (item is HistoryMapping)
                {
                    this.Owner = item;
                    break;
                }
            }

            // The remembered unit is decided by btnFeet alone: an unchecked or null state records
            // "LMt", even when no unit was chosen.
            this.Closing += (object sender, CancelEventArgs args) =>
            {
                if (btnFeet.IsChecked.HasValue && btnFeet.IsChecked.Value)
                    DimensionUnitSelectionViewModel.LastUsedDimensionTakeoffUnit = "LFt";
                else
                    DimensionUnitSelectionViewModel.LastUsedDimensionTakeoffUnit = "LMt";
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };

            this.Loaded += DimensionUnitSelectionView_Loaded;
        }

        private void DimensionUnitSelectionView_Loaded(object sender, RoutedEventArgs e)
        {
            // A null or empty remembered unit defaults to "LFt", so the first opening checks
            // btnFeet. Setting IsChecked to true raises the button's Checked event.
            if (string.IsNullOrEmpty(DimensionUnitSelectionViewModel.LastUsedDimensionTakeoffUnit))
                DimensionUnitSelectionViewModel.LastUsedDimensionTakeoffUnit = "LFt";
            if (DimensionUnitSelectionViewModel.LastUsedDimensionTakeoffUnit == "LFt")
            {
                btnFeet.IsChecked = true;
            }
            else
            {
                btnMetre.IsChecked = true;
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {

            // A null DimensionTakeoffUnit leaves the window open. The cast assumes DataContext is
            // a DimensionUnitSelectionViewModel, because any other type gives null and the
            // property access throws.
            if (string.IsNullOrEmpty((this.DataContext as DimensionUnitSelectionViewModel).DimensionTakeoffUnit))
                return;
            this.Close();
        }

        /// <summary>
        /// Show Dialog
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();

        }
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Only the instance unit changes here, while the static remembered unit is updated at
        /// closing.
        /// </summary>
        private void btnFeet_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as DimensionUnitSelectionViewModel).DimensionTakeoffUnit = "LFt";
        }
        private void btnMetre_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as DimensionUnitSelectionViewModel).DimensionTakeoffUnit = "LMt";
        }
    }
}
