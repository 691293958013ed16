/*
 * Dialog exported through MEF as IBackupConfigView that lists estimate archive names. Load
 * resolves each estimate id against the active estimate database, turns each name into a .zip file
 * name and binds the sorted, de-duplicated list to lbProjects. The NonShared policy gives each
 * importer its own window instance.
 */
namespace renlaVio.Bridge.DorriVia.SQL
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;

    using Bridge.EstimatingInterface;
    using global::DorriVia;
    using global::DorriVia.Data;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IBackupConfigView))]
    public partial class BackupConfigWindow : EstimateBackupConfigWindow, IBackupConfigView
    {
        #region Variables

        /// <summary>
        /// Captured from the grid's Loaded event; stays null until that event fires.
        /// </summary>
        TreeListControl _gvEstimateListing;

        SageProjectInfo _projectMetadata;

        bool _valueSelected = false;
        #endregion

        #region Constructor
        public BackupConfigWindow()
        {
            InitializeComponent();
            _projectMetadata = new SageProjectInfo();
        }
        #endregion

        #region Control related events

        private void gvEstimateListing_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The as cast leaves the field null if the event comes from something other than a
            // TreeListControl.
            _gvEstimateListing = sender as TreeListControl;
        }

        #endregion

        #region Control Methods
        /// <summary>
        /// The on validation.
        /// </summary>
        /// <param name="error">
        /// The error.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public override bool IsValid(out string error)
        {
            // Validation always passes with an empty error message.
            error = string.Empty;
            return true;
        }

        
        internal void Load(IEnumerable<string> estimateProjectIdCollection)
        {
            var pnames = new List<string>();
            

            // One service instance, opened on the active estimate database, serves every id in the
            // loop.
            var estimateDatabaseService = new EstimateDBService(EstimateDBService.ReadActiveEstimateDB());

            foreach (var estimateId in estimateProjectIdCollection)
            {
                // new Guid throws FormatException for an id that is not a GUID, and nothing here
                // catches it, so the whole load stops.
                var estimateInfo = estimateDatabaseService.ReadEstimateInfo(new Guid(estimateId));
                pnames.Add(string.Format("{0}.zip", estimateInfo.Name));
            }

            // Example: estimates named Plant, Annex and Plant give Annex.zip, Plant.zip;
            // duplicates are removed with a case-sensitive comparison, so names differing only in
            // case both stay.
            lbProjects.ItemsSource = new ObservableCollection<string>(pnames.Distinct().OrderBy(a => a));
        }            

        private void LookUp_OnPopupOpening(object sender, OpenPopupEventArgs e)
        {
        }

        #region Events

        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Submit();
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only sets the flag here.
            _valueSelected = true;
        }

        private void GvEstimateListing_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void LookUp_OnPopupOpened(object sender, RoutedEventArgs e)
        {
        }

        private void lookUp_ProcessNewValue(DependencyObject sender, ProcessNewValueEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// The submit.
        /// </summary>
        private void Submit()
        {
           
        }

        #endregion  

    }
}
