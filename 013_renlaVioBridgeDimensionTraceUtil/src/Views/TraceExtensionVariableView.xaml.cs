/*
 * A DevExpress dialog window that shows a grid (gvDetails) whose rows are ExtensionVariable
 * objects. MEF exports it as ITraceExtensionVariableView and creates a new instance for each
 * import. When the window is built, it restores its bounds and grid column widths from the
 * settings held by IAppConfigService. On closing, it writes those values back, clears the shell's
 * ShowTraceExtensionVariables flag, reactivates the owner and calls the view model's OnClose. Grid
 * edits are checked against naming rules for the variable's Name, and a rejected edit is set back
 * to its old value.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.NavBar;
using renlaVio.Bridge.DimensionTraceUtility;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Properties;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.UILib;
using CommonServiceLocator;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    [Export(typeof(ITraceExtensionVariableView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TraceExtensionVariableView : DXWindow, ITraceExtensionVariableView
    {
        #region Private Variables

        /// <summary>
        /// Taken from DataContext in the Loaded handler and used in the Closing handler; it stays
        /// null if DataContext is not a TraceExtensionVariableViewModel.
        /// </summary>
        private TraceExtensionVariableViewModel _viewModel = null;
        /// <summary>
        /// Assigned by RestoreLayout from the service locator; SaveLayout fetches the service again
        /// into its own local variable instead of reading this field.
        /// </summary>
        private IAppConfigService _appConfigService = null;
        /// <summary>
        /// Set while gvDetailsView_CellValueChanged runs, so that a change raised by its own revert
        /// of a rejected value is ignored.
        /// </summary>
        private bool _validationInProgress = false;

        #endregion

        #region Constructor

        public TraceExtensionVariableView()
        {
            InitializeComponent();
            // DataContext is read when the window loads rather than in the constructor, so
            // _viewModel is null until Loaded has fired.
            this.Loaded += delegate
            {
                _viewModel = DataContext as TraceExtensionVariableViewModel;
            };

            // Runs before the window is shown, so the restored Top, Left, Width and Height, or the
            // centred WindowStartupLocation, apply on first display; it also sets Owner.
            this.RestoreLayout();

            // Layout is saved during Closing, while the window and its grid columns still exist,
            // so the current bounds and column ActualWidth values can still be read.
            this.Closing += delegate
            {
                var shellViewModel = Owner.DataContext as ShellViewModel;
                shellViewModel.ShowTraceExtensionVariables = false;
                this.SaveLayout();

                // From http://stackoverflow.com/questions/6192711/why-does-wpf-force-the-parent-window-to-front
                if (Owner != null)
                    Owner.Activate();

                // Called last, so the view model is notified after the layout has been saved and
                // the owner activated.
                _viewModel.OnClose();
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Window bounds are restored only if a height was stored, all four bounds are present and
        /// UILib.Utility.IsOnScreen accepts them; otherwise the window is centred on screen. For
        /// example, a stored Height of 600 with no stored Left leaves left null and falls back to
        /// centring. Each grid column width is applied only when its own setting is non-null,
        /// independent of the window bounds.
        /// </summary>
        private void RestoreLayout()
        {
            double? left = null;
            double? top = null;
            double? width = null;
            double? height = null;

            // Kept in the field; the same instance serves every column-width lookup below.
            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();

            if (_appConfigService.Settings.UISetings.TraceExtensionVariableViewHeight != null)
            {
                if (_appConfigService.Settings.UISetings.TraceExtensionVariableViewTop != null)
                    top = _appConfigService.Settings.UISetings.TraceExtensionVariableViewTop;

                if (_appConfigService.Settings.UISetings.TraceExtensionVariableViewLeft != null)
                    left = _appConfigService.Settings.UISetings.TraceExtensionVariableViewLeft;

                if (_appConfigService.Settings.UISetings.TraceExtensionVariableViewHeight != null)
                    height = _appConfigService.Settings.UISetings.TraceExtensionVariableViewHeight;

                if (_appConfigService.Settings.UISetings.TraceExtensionVariableViewWidth != null)
                    width = _appConfigService.Settings.UISetings.TraceExtensionVariableViewWidth;
            }


            // A partial set of bounds is ignored as a whole rather than being mixed with the
            // window's default values.
            if (left != null && top != null && width != null && height != null && UILib.Utility.IsOnScreen(left.Value, top.Value, width.Value, height.Value))
            {
                Top = top.Value;
                Left = left.Value;
                Height = height.Value;
                Width = width.Value;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // The owner is the application's main window; the Closing handler reads its
            // DataContext as ShellViewModel and reactivates it.
            Owner = Application.Current.MainWindow;

            // Grid
            GridColumn gridCol = null;



            // Columns are matched by the Name declared for each gvDetails column. First throws
            // InvalidOperationException when no column has that name, so renaming a column means
            // changing the string here and in SaveLayout.
            if (_appConfigService.Settings.UISetings.ColExtensionVariableNameWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colExtensionVariableName");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColExtensionVariableNameWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColExtensionVariableDescriptionWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colExtensionVariableDescription");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColExtensionVariableDescriptionWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColTypeWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colType");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColTypeWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColUomWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colUom");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColUomWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColIsRequiredWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colIsRequired");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColIsRequiredWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColFormattedDefaultValueWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colFormattedDefaultValue");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColFormattedDefaultValueWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColMinValueWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colMinValue");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColMinValueWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColMaxValueWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colMaxValue");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColMaxValueWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColNotesWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colNotes");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColNotesWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColIncrementKeyWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colIncrementKey");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColIncrementKeyWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColMPTkoWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colMPTko");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColMPTkoWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColZoneWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colZone");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColZoneWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColClrHideWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colClrHide");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColClrHideWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColQtyTxtWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colQtyTxt");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColQtyTxtWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColLColWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colLCol");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColLColWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColLColTotWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colLColTot");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColLColTotWidth.Value;
            }

            if (_appConfigService.Settings.UISetings.ColProjDfltWidth != null)
            {
                gridCol = this.gvDetails.Columns.First(a => a.Name == "colProjDflt");

                if (gridCol != null)
                    gridCol.Width = _appConfigService.Settings.UISetings.ColProjDfltWidth.Value;
            }
        }

        /// <summary>
        /// Copies the window's current Top, Left, Height and Width, and each column's ActualWidth
        /// (the rendered width, not the requested Width), into the settings object held by
        /// IAppConfigService. RestoreLayout reads these back when the window is next opened. Every
        /// named column must exist, or First throws before the remaining widths are copied.
        /// </summary>
        public void SaveLayout()
        {
            // This local variable shadows the field of the same name and takes the service from
            // the locator again.
            var _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();

            _appConfigService.Settings.UISetings.TraceExtensionVariableViewTop = Top;
            _appConfigService.Settings.UISetings.TraceExtensionVariableViewLeft = Left;
            _appConfigService.Settings.UISetings.TraceExtensionVariableViewHeight = Height;
            _appConfigService.Settings.UISetings.TraceExtensionVariableViewWidth = Width;

            _appConfigService.Settings.UISetings.ColExtensionVariableNameWidth = this.gvDetails.Columns.First(a => a.Name == "colExtensionVariableName").ActualWidth;

            _appConfigService.Settings.UISetings.ColExtensionVariableDescriptionWidth = this.gvDetails.Columns.First(a => a.Name == "colExtensionVariableDescription").ActualWidth;

            _appConfigService.Settings.UISetings.ColTypeWidth = this.gvDetails.Columns.First(a => a.Name == "colType").ActualWidth;

            _appConfigService.Settings.UISetings.ColUomWidth = this.gvDetails.Columns.First(a => a.Name == "colUom").ActualWidth;

            _appConfigService.Settings.UISetings.ColIsRequiredWidth = this.gvDetails.Columns.First(a => a.Name == "colIsRequired").ActualWidth;

            _appConfigService.Settings.UISetings.ColFormattedDefaultValueWidth = this.gvDetails.Columns.First(a => a.Name == "colFormattedDefaultValue").ActualWidth;

            _appConfigService.Settings.UISetings.ColMinValueWidth = this.gvDetails.Columns.First(a => a.Name == "colMinValue").ActualWidth;

            _appConfigService.Settings.UISetings.ColMaxValueWidth = this.gvDetails.Columns.First(a => a.Name == "colMaxValue").ActualWidth;

            _appConfigService.Settings.UISetings.ColNotesWidth = this.gvDetails.Columns.First(a => a.Name == "colNotes").ActualWidth;

            _appConfigService.Settings.UISetings.ColIncrementKeyWidth = this.gvDetails.Columns.First(a => a.Name == "colIncrementKey").ActualWidth;

            _appConfigService.Settings.UISetings.ColMPTkoWidth = this.gvDetails.Columns.First(a => a.Name == "colMPTko").ActualWidth;

            _appConfigService.Settings.UISetings.ColZoneWidth = this.gvDetails.Columns.First(a => a.Name == "colZone").ActualWidth;

            _appConfigService.Settings.UISetings.ColClrHideWidth = this.gvDetails.Columns.First(a => a.Name == "colClrHide").ActualWidth;

            _appConfigService.Settings.UISetings.ColQtyTxtWidth = this.gvDetails.Columns.First(a => a.Name == "colQtyTxt").ActualWidth;

            _appConfigService.Settings.UISetings.ColLColWidth = this.gvDetails.Columns.First(a => a.Name == "colLCol").ActualWidth;

            _appConfigService.Settings.UISetings.ColLColTotWidth = this.gvDetails.Columns.First(a => a.Name == "colLColTot").ActualWidth;

            _appConfigService.Settings.UISetings.ColProjDfltWidth = this.gvDetails.Columns.First(a => a.Name == "colProjDflt").ActualWidth;
        }

        private void gvDetailsView_ShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
        {

        }

        #endregion

        #region ModifierQtyView Interface Implementation
        
        public void OnResourceDragLeave()
        {
        }
        /// <summary>
        /// Depth-first search below obj, which itself is never tested. Each child is tested before
        /// its own descendants, and the first match in that order is returned, or null if none
        /// matches. For a tree A with children B (which has child C) and D, a search for C's type
        /// tests B, then finds C before D is visited.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;

                childItem childOfChild = FindVisualChild<childItem>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        /// <summary>
        /// Opens the window modally; the call returns only after the window closes, by which point
        /// the Closing handler has saved the layout.
        /// </summary>
        public void ShowDialogEx()
        {
            ShowDialog();
        }

        #endregion

        /// <summary>
        /// After any cell edit, checks the row's Name. It must not be blank, must start with a
        /// letter or underscore, must contain no space, and may hold only letters, digits or
        /// underscores. For example, '_x1' passes, '9a' fails on its first character, 'a b' on the
        /// space and 'a-b' in the character loop. On failure, one error message is shown and the
        /// edited cell is set back to e.OldValue.
        /// </summary>
        private void gvDetailsView_CellValueChanged(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            // SetCellValue below may raise this event again; the flag turns such a nested call
            // into a no-op, and the finally block clears it even if showing a message or the
            // revert throws.
            if (!_validationInProgress)
            {
                try
                {
                    _validationInProgress = true;

                    bool validationPassed = true;

                    // The row object is the ExtensionVariable behind the edited row; its Name is
                    // checked whichever column was edited.
                    ExtensionVariable extensionVariable = ((DevExpress.Xpf.Grid.RowEventArgs)e).Row as ExtensionVariable;

                    var messageService = ServiceLocator.Current.GetInstance<IMessageService>();

                    // Trimming makes a whitespace-only name count as empty. The later checks use
                    // the untrimmed Name, so ' a' passes here but fails the first-character test.
                    if(string.IsNullOrEmpty(extensionVariable.Name?.Trim()))
                    {
                        messageService.ShowError("Name of the extension variable cannot be empty", "Error");
                        validationPassed = false;
                    }

                    if (validationPassed)
                    {
                        // Name is known to be non-empty here, so index 0 exists. Char.IsLetter and
                        // Char.IsLetterOrDigit accept any Unicode letter or digit, not only ASCII.
                        bool startsWithDigit = Char.IsDigit(extensionVariable.Name.ToString()[0]);
                        bool startsWithLetter = Char.IsLetter(extensionVariable.Name.ToString()[0]);
                        bool startsWithUnderscore = extensionVariable.Name.ToString()[0] == '_';

                        // A leading digit, and any leading character that is neither a letter nor
                        // an underscore, produce the same message; the two branches differ only in
                        // their test.
                        if (startsWithDigit)
                        {
                            messageService.ShowError(string.Format("Name of the extension variable '{0}' is not in a valid format. It should start with a letter or underscore", extensionVariable.Name), "Error");
                            validationPassed = false;
                        }
                        else if (!startsWithLetter && !startsWithUnderscore)
                        {
                            messageService.ShowError(string.Format("Name of the extension variable '{0}' is not in a valid format. It should start with a letter or underscore", extensionVariable.Name), "Error");
                            validationPassed = false;
                        }
                        else if (extensionVariable.Name.ToString().IndexOf(' ') >= 0)
                        {
                            messageService.ShowError(string.Format("Name of the extension variable '{0}' is not in a valid format. It cannot have white space", extensionVariable.Name), "Error");
                            validationPassed = false;
                        }

                        if (validationPassed)
                        {
                            // Reached only when every earlier check passed, so at most one error
                            // message is shown per edit; tabs and other whitespace besides a plain
                            // space are caught here.
                            foreach (var c in extensionVariable.Name.ToString())
                            {
                                if (!(Char.IsLetterOrDigit(c) || c == '_'))
                                {
                                    messageService.ShowError(string.Format("Name of the extension variable '{0}' is not in a valid format. It cannot contain special characters", extensionVariable.Name), "Error");
                                    validationPassed = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (!validationPassed)
                    {
                        // Restores the value the edited cell held before the change, in whichever
                        // column the edit was made.
                        gvDetails.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                    }
                }
                finally
                {
                    _validationInProgress = false;
                }
            }
        }
        private void gvDetailsView_CellValueChanging(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            
        }
        /// <summary>
        /// Null or empty gives the title 'Extension'; a name such as 'X' gives 'Extension - X'.
        /// </summary>
        public void UpdateTitle(string extensionName)
        {
            if (string.IsNullOrEmpty(extensionName))
            {
                Title = "Extension";
            }
            else
            {
                Title = string.Format("Extension - {0}", extensionName);
            }
        }

        private void gvDetailsView_Drop(object sender, DragEventArgs e)
        {

        }
    }
}
