/*
 * Lets the user copy the assignment history records of one catalog into a target catalog, which is
 * either new or an existing one with the same name. When the window loads, it reads the connection
 * settings and the host application's config file, opens the shared BridgeData handler and fills
 * the catalog list. The OK handler then reads the records of the chosen catalog on a worker
 * thread. It stamps and saves each record into the target, merging with any stored record, and
 * ends the process. The handler and the catalog list set at load time must exist before OK is
 * pressed.
 */
namespace renlaVio.Bridge.CatalogConverter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;
    using CommonServiceLocator;
    using System.IO;
    using Core.Model;
    using Infrastructure.Settings;
    using DataProvider;
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Variables

        /// <summary>
        /// The catalog collection
        /// </summary>
        private IEnumerable<AssignmentHistoryCatalog> _catalogCollection;

        /// <summary>
        /// The settings
        /// </summary>
        private IBridgeSettings _settings;

        /// <summary>
        /// The bridge data handler
        /// </summary>
        private BridgeData _bridgeDataHandler;

        #endregion

        public MainWindow()
        {
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private async void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string newCatalogName = this.txtxNewCatalogName.Text;

            // The record source is the catalog chosen in the combo box, so nothing is fetched
            // until one is selected.
            if (this.cbCatalogs.SelectedItem == null)
            {
                MessageBox.Show(this, "Please select the assignment history catalog to export", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // IsNullOrEmpty lets a name of only spaces through, so such a name becomes a catalog
            // name as typed.
            if (string.IsNullOrEmpty(this.txtxNewCatalogName.Text))
            {
                MessageBox.Show(this, "Please enter the name of the new assignment history catalog", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            var catalog = new AssignmentHistoryCatalog
            {
                Name = newCatalogName,
            };

            // The match uses == on strings, so it is exact and case-sensitive: if "Default"
            // exists, typing "default" creates a second catalog. On a match, the existing
            // catalog's Id is reused and nothing is saved.
            if (this._catalogCollection.Any(a => a.Name == this.txtxNewCatalogName.Text))
            {
                catalog.Id = this._catalogCollection.First(a => a.Name == this.txtxNewCatalogName.Text).Id;
            }
            else
            {
                // The object returned by the save replaces the local one, because its Id is used
                // later as the target for every record.
                catalog = this._bridgeDataHandler.SaveAssignmentHistoryCatalog(catalog);
            }

            // Runs before the awaits below, so both buttons are disabled and the wait text is
            // shown while the fetch and export run.
            this.Dispatcher.Invoke(() =>
            {
                this.btnOk.IsEnabled = false;
                this.btnCancel.IsEnabled = false;
                this.txtMessage.Text = "PLEASE WAIT...";
            });
            var importFromCatalog = this.cbCatalogs.SelectedItem as AssignmentHistoryCatalog;

            // ToList inside Task.Run makes the whole query run on the worker thread, and the list
            // is then reused for the export and for the count in the success message.
            List<AssignmentHistory> historicalAssignmentCollection = await Task.Run(() =>
                           this._bridgeDataHandler.GetAllAssignmentHistoryRecords(importFromCatalog.Id).ToList());
            var result = false;

            // The export makes one data call or more per record, so it also runs off the UI
            // thread; its result is only read after the await finishes.
            await Task.Run(() =>
            {
                result = this.ExportFile(catalog, historicalAssignmentCollection);
            });

            if (result)
            {
                MessageBox.Show(string.Format("{0} records saved successfully", historicalAssignmentCollection.Count), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // The process exits with code 0 whether or not the export succeeded; a failure is
            // reported only by the message box in ExportFile.
            Environment.Exit(0);
        }

        /// <summary>
        /// Exports the file.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        /// <param name="historicalAssignmentCollection">The historical assignment collection.</param>
        /// <returns>
        /// If export is successful
        /// </returns>
        private bool ExportFile(AssignmentHistoryCatalog catalog, List<AssignmentHistory> historicalAssignmentCollection)
        {
            try
            {
                // Records are saved one by one in list order. An exception stops the loop, and
                // records saved before it stay in the target catalog.
                historicalAssignmentCollection.ForEach(item =>
                {
                    // Every exported record has its estimate system id overwritten with the same
                    // constant before it is saved.
                    item.EstSystemId = Common.Constants.SageSQLEstimateSystemId;
                    this.SaveAssignmentHistory(catalog.Id, item);
                });
            }
            catch (Exception ex)
            {
                // This runs on the worker thread started in btnOk_Click, and the full exception
                // text is shown.
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }
            return true;
        }

        private void SaveAssignmentHistory(string catalogId, AssignmentHistory assignmentHistory)
        {
            AssignmentHistory existingAssignmentHistory = null;
            // The catalog id is set before the lookup, so the match for an existing record is
            // searched for within the target catalog.
            assignmentHistory.AssignmentHistoryCatalogId = catalogId;
            existingAssignmentHistory = this._bridgeDataHandler.GetAssignmentHistory(assignmentHistory);
            if (existingAssignmentHistory != null)
            {
                // Union yields this record's items first and then adds only those stored items
                // that the comparer treats as new. Example: new [A, B(manual)] and stored [A2, C],
                // with A2 equal to A, gives [A, B, C]; the filter below then leaves [A, C].
                assignmentHistory.AssignList = assignmentHistory.AssignList
                                                    .Union(existingAssignmentHistory.AssignList, new VariableAssignmentEqualityComparer())
                                                    .ToList();

                assignmentHistory.AssignList = assignmentHistory.AssignList
                                                                .Where(variable => !variable.IsManualEntry)
                                                                .ToList();

                // Only estimate items present in both records get their variable lists merged and
                // stripped of manual entries here.
                foreach (AssignmentEstItem item in assignmentHistory.EstItemList)
                {
                    var existingEstItem = existingAssignmentHistory.EstItemList.FirstOrDefault(oldItem => oldItem.EstItemId == item.EstItemId);
                    if (existingEstItem != null)
                    {
                        item.VariableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(item.VariableAssignmentList
                                                          .Union(existingEstItem.VariableAssignmentList, new VariableAssignmentEqualityComparer()));

                        item.VariableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(item.VariableAssignmentList
                                                                                                                                       .Where(variable => !variable.IsManualEntry));
                    }
                }

                // Stored items whose EstItemId is not in the new record are appended with their
                // variable lists as stored; the next filter only decides whether each item stays.
                assignmentHistory.EstItemList = assignmentHistory.EstItemList
                                                    .Union(existingAssignmentHistory.EstItemList, new EstItemIdEqualityComparer())
                                                    .ToList();

                // An estimate item is dropped when it has no non-manual variable, including when
                // its list is empty.
                assignmentHistory.EstItemList = assignmentHistory.EstItemList
                                                                 .Where(item => item.VariableAssignmentList.Any(variable => !variable.IsManualEntry))
                                                                 .ToList();
                // The merged record is written back as an update of the stored one instead of
                // being added again.
                this._bridgeDataHandler.UpdateAssignmentHistory(assignmentHistory);
            }
            else
            {
                // With no stored record, manual entries are removed from both levels before the
                // record is added as new.
                assignmentHistory.AssignList = assignmentHistory.AssignList.Where(variable => !variable.IsManualEntry).ToList();

                foreach (var item in assignmentHistory.EstItemList)
                {
                    item.VariableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(item.VariableAssignmentList
                                                                                           .Where(variable => !variable.IsManualEntry));
                }

                assignmentHistory.EstItemList = assignmentHistory.EstItemList
                    .Where(item => item.VariableAssignmentList.Any(variable => !variable.IsManualEntry)).ToList();
                this._bridgeDataHandler.AddAssignmentHistory(assignmentHistory);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Handles the Loaded event of the MainWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Load the db connection config
            this._settings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
            this._settings.Load();

            // Initialize the data provider connection parameters
            var bridgeDbConnectionInfo = this._settings.GetDbConnectionInfo(true);
            PConnection connectionParameter = null;

            // The path is built from the process working directory, not the executable's folder,
            // so launching from elsewhere makes the file look missing.
            var configFilePath = System.IO.Path.Combine(Environment.CurrentDirectory, "raldaVo.exe.config");
            var doc = new XmlDocument();
            if (File.Exists(configFilePath))
            {
                doc.Load(configFilePath);
            }

            // A missing file leaves the XmlDocument empty, so this one check covers both an absent
            // file and a file with no root element.
            if (doc.DocumentElement == null)
            {
                MessageBox.Show("The application could not start. Please make sure you are running the application from BRIDGE install directory");
                // Exit code -1 ends the process here, and no connection is attempted.
                Environment.Exit(-1);
            }
            else
            {
                // The ArrFilenames appSetting is expected to exist; its value is split on ';' into
                // the file names passed to either connection form.
                var arrFilenames = doc.DocumentElement.SelectSingleNode("/configuration/appSettings/add[@key='ArrFilenames']").Attributes["value"].Value.Split(
                    new[] { ';' });

                if (bridgeDbConnectionInfo.ServerUsed)
                {
                    connectionParameter = new PConnection(bridgeDbConnectionInfo.GetServerName(),
                        bridgeDbConnectionInfo.ServerUser,
                        bridgeDbConnectionInfo.ServerPassword,
                        bridgeDbConnectionInfo.ServerDataFolder, arrFilenames);
                }
                else
                {
                    connectionParameter = new PConnection(this._settings.GetClientDataFolder(true), arrFilenames);
                    // In client mode, an empty data folder is treated as broken configuration and
                    // throws instead of opening a connection.
                    if (string.IsNullOrEmpty(connectionParameter.ClientDataFolder))
                    {
                        throw new Exception(
                            "The database configuration is missing or corrupted. Please use the raldaVoCnfg.exe utility to verify the configuration information and try again.");
                    }
                }
            }

            this._bridgeDataHandler = new BridgeData(connectionParameter);

            // Open up the connection to the database
            DatabaseStatus status = this._bridgeDataHandler.Open(true);

            // A failed open only shows a message; loading continues and the catalog query below
            // still runs on the handler.
            if (status != DatabaseStatus.OK)
            {
                MessageBox.Show(this, @"Error occurred when connnecting to the database");
            }

            // Get the catalog collection
            this._catalogCollection = this._bridgeDataHandler.GetAssignmentHistoryCatalogCollection();
            // The same collection backs the combo box and the name lookup in btnOk_Click.
            this.cbCatalogs.ItemsSource = this._catalogCollection;
        }
        #endregion
    }
}
