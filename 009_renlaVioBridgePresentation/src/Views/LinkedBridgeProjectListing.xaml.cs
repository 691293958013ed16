/*
 * Shows a modal grid of linked bridge projects whose first column holds each row's selection flag.
 * After the window loads, UpdateSelectedProjects copies each project's IsSelected into that
 * column. OK closes the dialog only when at least one visible row is checked. Callers then use
 * GetSelectedProjects to read the checked rows back. Window layout is restored when the window is
 * built and saved when it closes.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.UILib;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;

#endregion

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for LinkedBridgeProjectListing.xaml
    /// </summary>
    [Export(typeof(ILinkedBridgeProjectListing))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class LinkedBridgeProjectListing : DXWindow, ILinkedBridgeProjectListing
    {
        
        /// <summary>
        /// Created in the constructor; it restores the layout before the window is shown and saves
        /// it in the Closing handler.
        /// </summary>
        private ModalWindowLayoutHelper _windowLayoutHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkedBridgeProjectListing"/> class.
        /// </summary>
        public LinkedBridgeProjectListing()
        {
            this.InitializeComponent();
            this._windowLayoutHelper = new ModalWindowLayoutHelper(this);
            this._windowLayoutHelper.RestoreLayout(true);
            this.Closing += (sender, args) =>
                {
                    this._windowLayoutHelper.SaveLayout();
                    if (this.Owner != null)
                    {
                        this.Owner.Activate();
                    }
                };
            // The selection column is filled after load, so the rows present in the grid at that
            // moment are used.
            this.Loaded += (sender, args) =>
                {
                    this.UpdateSelectedProjects();
                };
        }

        /// <summary>
        /// Sets the owner.
        /// </summary>
        /// <param name="parentWindow">The parent window.</param>
        public void SetOwner(Window parentWindow)
        {
            this.Owner = parentWindow;
        }

        /// <summary>
        /// Shows the dialog ex.
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            bool isAnySelected = false;
            // Only visible rows are scanned, so rows hidden by a filter never count as selected.
            // The cell value is converted through its string form: "True" and "False" parse, and
            // any other text throws a FormatException.
            for (int i = 0; i < gvBridgeProjects.VisibleRowCount; i++)
            {
                int rowHandle = gvBridgeProjects.GetRowHandleByVisibleIndex(i);
                if (Convert.ToBoolean(gvBridgeProjects.GetCellValue(rowHandle, gvBridgeProjects.Columns.First()).ToString()))
                {
                    isAnySelected = true;
                    break;
                }
            }
            // With no row checked, an error is shown and the dialog stays open.
            if (!isAnySelected)
            {
                ServiceLocatorHelper.Instance.MessageService.ShowError(this, "You must select at least one project.", "Error");
            }
            else
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Returns the checked visible rows in display order and sets their IsSelected to true.
        /// Unchecked rows are left untouched, so their IsSelected keeps its earlier value.
        /// </summary>
        public IEnumerable<LinkedBridgeProjectInfo> GetSelectedProjects()
        {
            List<LinkedBridgeProjectInfo> linkedBridgeProjectInfos = new List<LinkedBridgeProjectInfo>();
            for (int i = 0; i < gvBridgeProjects.VisibleRowCount; i++)
            {
                int rowHandle = gvBridgeProjects.GetRowHandleByVisibleIndex(i);
                if (Convert.ToBoolean(gvBridgeProjects.GetCellValue(rowHandle, gvBridgeProjects.Columns.First()).ToString()))
                {
                    LinkedBridgeProjectInfo row = gvBridgeProjects.GetRow(rowHandle) as LinkedBridgeProjectInfo;
                    row.IsSelected = true;
                    linkedBridgeProjectInfos.Add(row);
                }
            }
            return linkedBridgeProjectInfos;
        }

        /// <summary>
        /// Writes each visible row's IsSelected into the first column, so checkboxes start from the
        /// model's state.
        /// </summary>
        public void UpdateSelectedProjects()
        {
            for (int i = 0; i < gvBridgeProjects.VisibleRowCount; i++)
            {
                int rowHandle = gvBridgeProjects.GetRowHandleByVisibleIndex(i);
                var project = gvBridgeProjects.GetRow(rowHandle) as LinkedBridgeProjectInfo;
                gvBridgeProjects.SetCellValue(rowHandle, gvBridgeProjects.Columns.First(), project.IsSelected);
            }
        }
    }
}
