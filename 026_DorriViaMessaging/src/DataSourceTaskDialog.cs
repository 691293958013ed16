using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sage.Diagnostics;
using DorriVia;
using DorriVia.Data;
using Sage.UserInteraction.TaskDialog;
using Sage.Utility;

namespace DorriVia.Messaging
{
  /// <summary>
  /// Task dialogs for displaying user interface messages related to data sources.
  /// </summary>
  public static class DataSourceTaskDialog
  {
		#region Data Source Helpers

		/// <summary>
		/// Gets the localized, lower case text for a database type.
		/// </summary>
		/// <param name="databaseType">Database type to get the text for.</param>
		/// <returns>Localized, lower case text for database type.</returns>
		internal static string GetDatabaseTypeString(EstimatingDBKind databaseType)
		{
			// Default to the unknown database type message
			string databaseTypeString = DataSourceStrings.UnknownDatabaseType;

			// If the database type is the address book then use the address book name, else
			// if the database type is an estimate then use the estimate name, else if the database
			// type is a database then use the database name.  Note: the local database is not supported by
			// this application so we do not check if the database type is that for the local database.
			if(databaseType == EstimatingDBKind.AddressBook)
			{
				// The type names are lowercased with the current culture so they can sit
				// mid-sentence in localized messages.
				databaseTypeString = DataSourceStrings.AddressBook.ToLower(System.Globalization.CultureInfo.CurrentCulture);
			}
			else if(databaseType == EstimatingDBKind.Estimate)
			{
				databaseTypeString = DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture);
			}
			else if(databaseType == EstimatingDBKind.StandardDB)
			{
				databaseTypeString = DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture);
			}
			else if(databaseType == EstimatingDBKind.CrystalReportDesign)
			{
				databaseTypeString = DataSourceStrings.ReportDesignDatabaseTypeName.ToLower(System.Globalization.CultureInfo.CurrentCulture);
			}
			else if(databaseType == EstimatingDBKind.CrystalReportExternal)
			{
				databaseTypeString = DataSourceStrings.ExternalReportDatabaseTypeName.ToLower(System.Globalization.CultureInfo.CurrentCulture);
			}

			// Kinds not listed above return the unknown-type text unchanged.
			return databaseTypeString;
		}

		#endregion

    #region Database Association Task Dialog


    /// <summary>
    /// Display the task dialog explaining why the application could not open a database and
    /// prompting the user for how to continue.
    /// </summary>
    /// <param name="failedConnection">The database or estimate that the user was attempting
    /// to open when the failure occurred; may be null.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <returns>Retry to try again, No to select another database, or Cancel otherwise.</returns>
    public static TaskDialogResult ShowAssociatedDatabaseNotFound(ConnectionInfo failedConnection,
                                                          IntPtr parent)
    {
      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      taskSetup.CommonButtons = TaskDialogCommonButtons.None;

      var standardRetryButton = new TaskDialogButton();
      // These are custom button ids, compared below by casting them to TaskDialogResult. They must
      // stay distinct from the common-button results or a click could be misread as
      // Retry/No/Cancel.
      standardRetryButton.ButtonId = 500;
      standardRetryButton.ButtonText = DataSourceStrings.DatabaseAssociationTaskDlg_CommandLinkButton1;
      var selectAnotherStandardButton = new TaskDialogButton();
      selectAnotherStandardButton.ButtonId = 501;
      selectAnotherStandardButton.ButtonText = DataSourceStrings.DatabaseAssociationTaskDlg_CommandLinkButton2;
      var createStandardButton = new TaskDialogButton();
      createStandardButton.ButtonId = 502;
      createStandardButton.ButtonText = DataSourceStrings.DatabaseAssociationTaskDlg_CommandLinkButton3;
      taskSetup.Buttons.Add(standardRetryButton);
      taskSetup.Buttons.Add(selectAnotherStandardButton);
      taskSetup.Buttons.Add(createStandardButton);

      taskSetup.ContentText = DataSourceStrings.DatabaseAssociationTaskDlg_Content;
      taskSetup.ExpandedInformationText = DataSourceStrings.DatabaseAssociationTaskDlg_ExpandedInfo;
      taskSetup.Flags = TaskDialogFlags.UseCommandLinks;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      // A null connection is allowed here. Its name slot is filled with the no-standard-database
      // text instead of a rendered display string.
      taskSetup.MainInstructionText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                    DataSourceStrings.DatabaseAssociationTaskDlg_MainInstruction,
                                                    (failedConnection == null) ? DataSourceStrings.NoStandardDatabase : ConnectionInfoRenderer.BuildDisplayString(failedConnection));
      // Empty verification text means no checkbox is shown.
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.DatabaseAssociationTaskDlg;

      #endregion

      // Display the task dialog
      TaskDialogResult result = TaskDialogIndirect.Show(taskSetup);

      // Convert the task dialog result to the database result
      if(result == (TaskDialogResult)standardRetryButton.ButtonId)
        return TaskDialogResult.Retry;
      else if(result == (TaskDialogResult)selectAnotherStandardButton.ButtonId)
        return TaskDialogResult.No;
      // Only the retry and select-another buttons are mapped. The create button (502), closing the
      // dialog and any other result all come back as Cancel.
      return TaskDialogResult.Cancel;
    }

    #endregion

    #region Open Database Connection Failure Task Dialog

    /// <summary>
    /// Display the task dialog explaining why the application could not open a database or 
    /// estimate because the database could not be connected to.
    /// </summary>
    /// <param name="connection">The database or estimate that the user was attempting
    /// to open when the failure occurred; cannot be null.</param>
    /// <param name="message">Message associated with the exception that occurred while
    /// trying to open the database connection.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowOpenDBNotAvailable(ConnectionInfo connection, string message, IntPtr parent)
    {
      // A null connection is rejected because both the navigator and the renderer are called on it
      // unconditionally.
      if (connection == null)
        throw new System.ArgumentNullException("connection");

      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      StringBuilder expandedInformation = new StringBuilder();

      // OK is the only button. The method returns nothing because there is no choice to report.
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

      // The result may be null; it is only dereferenced after a null check in the branch below.
      DBConnectionInfo failedConnectionInfo = ConnectionInfoNavigator.GetDBConnectionInfo(connection);
      string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(connection);
      // The estimate case is tested first, so an estimate is always described as an estimate even
      // if it also resolves to database info.
      if(connection is EstimateConnectionInfo)
      {
        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                DataSourceStrings.OpenDBNotAvailableTaskDlg_Content,
                                                DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                connectionDisplayString);
        taskSetup.MainInstructionText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                      DataSourceStrings.OpenDBNotAvailableTaskDlg_MainInstruction,
                                                      DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture));
        taskSetup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
      }
      else if (failedConnectionInfo != null && !String.IsNullOrEmpty(failedConnectionInfo.Name))
      {
        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.OpenDBNotAvailableTaskDlg_Content,
                                              DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                              connectionDisplayString);
        taskSetup.MainInstructionText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                      DataSourceStrings.OpenDBNotAvailableTaskDlg_MainInstruction,
                                                      DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture));
        taskSetup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
      }
      else
      {
        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.OpenDBNotAvailableTaskDlg_Content,
                                              DataSourceStrings.Server.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                              connectionDisplayString);
        taskSetup.MainInstructionText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                      DataSourceStrings.OpenDBNotAvailableTaskDlg_MainInstruction,
                                                      DataSourceStrings.Server.ToLower(System.Globalization.CultureInfo.CurrentCulture));
        taskSetup.WindowTitleText = DataSourceStrings.OpenServerFailedTitle;
      }

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;

      // The trimmed exception text goes first, followed by a blank line, then the fixed
      // connection-failure help. If the message is null or empty, only the help text is shown.
      if (!String.IsNullOrEmpty(message))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(message);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }
      expandedInformation.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      #endregion

      // Display the task dialog
      TaskDialogIndirect.Show(taskSetup);
    }

    #endregion

    #region Delete Address Book Database Task Dialog

    /// <summary>
    /// Display the task dialog to get confirmation that the user wants to delete an address
    /// book database.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database to delete.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <returns>True if the user really wants to delete the database, or False if they aren't sure.</returns>
    public static bool ShowDeleteAddressBookDatabaseTaskDialog(ConnectionInfo connectionInfo, IntPtr parent)
    {
      // The connection is rendered into the content, so null is rejected up front.
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");

      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      // Only Yes counts as consent. No, or closing the dialog, returns false.
      taskSetup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.DeleteAddressBookTaskDlg_Content,
                                            ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
      taskSetup.ExpandedInformationText = DataSourceStrings.DeleteAddressBookTaskDlg_ExpandedInfo;
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.MainInstructionText = DataSourceStrings.DeleteAddressBookTaskDlg_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.DeleteAddressBookTaskDlg;

      #endregion

      // Display the task dialog
      return TaskDialogIndirect.Show(taskSetup) == TaskDialogResult.Yes;
    }

    #endregion

    #region Delete Estimate Database Task Dialog

    /// <summary>
    /// Display the task dialog to get confirmation that the user wants to delete an estimate
    /// database.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database to delete.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <returns>True if the user really wants to delete the estimate database, or False if they aren't sure.</returns>
    public static bool ShowDeleteEstimateDBTaskDialog(ConnectionInfo connectionInfo, IntPtr parent)
    {
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");

      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      taskSetup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.DeleteEstimateDBTaskDlg_Content,
                                            ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
      taskSetup.ExpandedInformationText = DataSourceStrings.DeleteEstimateDBTaskDlg_ExpandedInfo;
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.MainInstructionText = DataSourceStrings.DeleteEstimateDBTaskDlg_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.DeleteEstimateDBTaskDlg;

      #endregion

      // Display the task dialog
      return TaskDialogIndirect.Show(taskSetup) == TaskDialogResult.Yes;
    }

    #endregion

    #region Delete Estimate Task Dialog

    /// <summary>
    /// Display the task dialog to get confirmation that the user wants to delete an estimate.
    /// </summary>
    /// <param name="connectionInfo">Estimate connection info.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <returns>True if the user really wants to delete the estimate these in an estimate database, or False if they aren't sure.</returns>
    public static bool ShowDeleteEstimateTaskDialog(ConnectionInfo connectionInfo, IntPtr parent)
    {
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");

			#region Task Dialog Config

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      taskSetup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.DeleteEstimateTaskDlg_Content,
                                            ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
      taskSetup.ExpandedInformationText = DataSourceStrings.DeleteEstimateTaskDlg_ExpandedInfo;
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.MainInstructionText = DataSourceStrings.DeleteEstimateTaskDlg_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.DeleteEstimateTaskDlg;

			#endregion

      // Display the task dialog
      return TaskDialogIndirect.Show(taskSetup) == TaskDialogResult.Yes;
    }

    #endregion

    #region Delete Estimates Task Dialog

    /// <summary>
    /// Display the task dialog to get confirmation that the user wants to delete one or more estimates.
    /// </summary>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <returns>True if the user really wants to delete the estimate these in an estimate database, or False if they aren't sure.</returns>
    public static bool ShowDeleteEstimatesTaskDialog(IntPtr parent)
    {
      #region Task Dialog Config

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      taskSetup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
      // This format call has no arguments, so the content string is used as it stands.
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture, 
                                            DataSourceStrings.DeleteEstimatesTaskDlg_Content);
      taskSetup.ExpandedInformationText = DataSourceStrings.DeleteEstimatesTaskDlg_ExpandedInfo;
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.MainInstructionText = DataSourceStrings.DeleteEstimatesTaskDlg_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.DeleteEstimatesTaskDlg;

      #endregion

      // Display the task dialog
      return TaskDialogIndirect.Show(taskSetup) == TaskDialogResult.Yes;
    }

    #endregion

    #region Delete Standard Database Task Dialog

    /// <summary>
    /// Display the task dialog to get confirmation that the user wants to delete a standard database.
    /// </summary>
    /// <param name="connectionInfo">Standard database connection info.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <returns>True if the user really wants to delete the standard database, or False if they aren't sure.</returns>
    public static bool ShowDeleteStandardDatabaseTaskDialog(ConnectionInfo connectionInfo, IntPtr parent)
    {
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");

			#region Task Dialog Config

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      taskSetup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
      // This reads checkout state from the server before the dialog is built, so showing this
      // confirmation can hit the database.
      StandardDBConnectionInfo checkedOutDBInfo = GetCheckedOutDatabaseInfo(connectionInfo);
      // A checked-out copy changes the title, instructions and content so both databases are
      // named.
      if (checkedOutDBInfo != null)
      {
        taskSetup.WindowTitleText = DataSourceStrings.DeleteCheckedOutStandardDatabaseTaskDlg;
        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.DeleteCheckedOutStandardDatabaseTaskDlg_Content,
                                              ConnectionInfoRenderer.BuildDisplayString(connectionInfo),
                                              ConnectionInfoRenderer.BuildDisplayString(checkedOutDBInfo));
        taskSetup.ExpandedInformationText = DataSourceStrings.DeleteCheckedOutStandardDatabaseTaskDlg_ExpandedInfo;
        taskSetup.MainInstructionText = DataSourceStrings.DeleteCheckedOutStandardDatabaseTaskDlg_MainInstruction;
      } 
      else
      {
        taskSetup.WindowTitleText = DataSourceStrings.DeleteStandardDatabaseTaskDlg;
        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.DeleteStandardDatabaseTaskDlg_Content,
                                              ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
        taskSetup.ExpandedInformationText = DataSourceStrings.DeleteStandardDatabaseTaskDlg_ExpandedInfo;
        taskSetup.MainInstructionText = DataSourceStrings.DeleteStandardDatabaseTaskDlg_MainInstruction;
      }
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;

			#endregion

      // Display the task dialog
      return TaskDialogIndirect.Show(taskSetup) == TaskDialogResult.Yes;
    }

    /// <summary>
    /// Test if the standard database <paramref name="connectionInfo"/> is checked out and return the checked out info if
    /// any, else return null.
    /// </summary>
    /// <param name="connectionInfo">Standard database connection info.</param>
    public static StandardDBConnectionInfo GetCheckedOutDatabaseInfo(ConnectionInfo connectionInfo)
    {
      // Only standard database connections are accepted. Any other ConnectionInfo type throws
      // ArgumentException, and so does null, because "as" yields null for it.
      StandardDBConnectionInfo standardDBConnectionInfo = connectionInfo as StandardDBConnectionInfo;
      if (standardDBConnectionInfo == null)
        throw new ArgumentException(Strings.NotStandardDatabaseConnectionInfo, "connectionInfo");

      try
      {
        var checkoutInfo = new Data.StandardDBService(standardDBConnectionInfo).ReadCheckoutInfo();
        // An empty GUID means no checkout is recorded, so no database lookup is attempted.
        if (checkoutInfo.CheckedOutDBGlobalDataSourceId != Guid.Empty)
        {
          // The checked-out copy is reported only when its database really exists on the same
          // instance. A stale checkout record with a missing database yields null.
          if (new Data.DBService(standardDBConnectionInfo.InstanceConnectionInfo).DBExists(checkoutInfo.CheckedOutDBName))
          {
            // The returned info reuses the source database's instance and takes only the
            // checked-out database name.
            var checkedOutDBInfo = new StandardDBConnectionInfo(standardDBConnectionInfo.InstanceConnectionInfo);
            checkedOutDBInfo.Name = checkoutInfo.CheckedOutDBName;
            return checkedOutDBInfo;
          }
        }
      }
      catch (System.Exception ex)
      {
        // Any failure reading checkout info is logged and treated as "not checked out". The delete
        // confirmation then shows the plain wording instead of failing.
        EventLogger.WriteMessage("DataSourceTaskDialog.GetCheckedOutDatabaseInfo", ex.Message, MessageType.Error);
      }
      return null;
    }
    #endregion

    #region Database Open in Database Editor Task Dialog

    /// <summary>
    /// Show a message box saying the database described by <paramref name="connectionInfo"/> cannot be removed because it is open
    /// in the Database Editor.
    /// </summary>
    /// <param name="connectionInfo">Database connection info.</param>
    public static void ShowDatabaseOpenInDatabaseEditorTaskDialog(DBConnectionInfo connectionInfo)
    {
      if (connectionInfo == null)
        throw new ArgumentNullException("connectionInfo");

      string displayString = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
      // A plain message box is used, with no owner handle.
      System.Windows.Forms.MessageBox.Show(String.Format(System.Globalization.CultureInfo.CurrentCulture, DataSourceStrings.CheckedOutDatabaseInUseContent, displayString),
                                           DataSourceStrings.CheckedOutDatabaseInUseTitle,
                                           System.Windows.Forms.MessageBoxButtons.OK,
                                           System.Windows.Forms.MessageBoxIcon.Warning);
    }
    #endregion

    #region Database Successfully Deleted Task Dialog

    /// <summary>
    /// Display the task dialog saying that the data souce was successfully deleted.
    /// </summary>
    /// <param name="connectionInfo">Connection info for data source that was deleted.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowDeleteDataSourceSuccessfulTaskDialog(ConnectionInfo connectionInfo, IntPtr parent)
    {
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");

      // Once the user has opted out, nothing is shown and the stored setting is left untouched.
      if (DorriVia.Messaging.Properties.Settings.Default.DoNotAskDeleteDataSourceSuccessfulTaskDialog)
        return;

      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;

			#region Determine displayed database name
			var dbInfo = ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo);
      // A connection that resolves to no DB info shows an empty database name instead of throwing.
      var databaseName = dbInfo != null ? dbInfo.Name : String.Empty;
      var estConnInfo = connectionInfo as EstimateConnectionInfo;
      // For an estimate, the estimate's own name replaces the database name in the message. The
      // instance name is still taken from the navigator.
      if (estConnInfo != null)
        databaseName = estConnInfo.Name; 
			#endregion

			#region Determine displayed instance name
			var instanceInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(connectionInfo);
			var instanceName = instanceInfo != null ? instanceInfo.Name : String.Empty;
			#endregion

      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
																						DataSourceStrings.DeleteDataSourceSuccessfulTaskDialog_Content,
																						databaseName, instanceName);
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Information;
      taskSetup.MainInstructionText = DataSourceStrings.DeleteDataSourceSuccessfulTaskDialog_MainInstruction;
      taskSetup.VerificationText = TaskDialogSetup.DoNotShowMeAgainText;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.DeleteDataSourceSuccessfulTaskDialog;

      #endregion

      // Display the task dialog
      TaskDialogIndirect.Show(taskSetup);

      // Save the DoNotAskAgain setting
      Properties.Settings.Default.DoNotAskDeleteDataSourceSuccessfulTaskDialog = taskSetup.IsVerificationChecked;
      // Without Save, the opt-out would last only for the current process.
      Properties.Settings.Default.Save();
    }

    #endregion

    #region Database Not Found Task Dialog

    /// <summary>
    /// Display the task dialog saying that the data source info is invalid and
    /// was automatically removed from the Data Source List.
    /// </summary>
    /// <param name="failedConnectionInfo">Connection info for data source that could not be opened.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowDeleteDataSourceNotFound(ConnectionInfo failedConnectionInfo, IntPtr parent)
    {
      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      // A null connection is allowed and shows the no-data-source text in place of a name.
      string connectionDisplayString = (failedConnectionInfo != null) ? ConnectionInfoRenderer.BuildDisplayString(failedConnectionInfo) : DataSourceStrings.NoDataSource;
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.DeleteDataSourceNotFoundTaskDlg_Content,
                                            connectionDisplayString);
      taskSetup.Flags = TaskDialogFlags.UseCommandLinks;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.MainInstructionText = DataSourceStrings.DeleteDataSourceNotFoundTaskDlg_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.DeleteDataSourceNotFoundTaskDlg;

      #endregion

      // Display the task dialog
      TaskDialogIndirect.Show(taskSetup);
    }

    #endregion

  	#region Failed Activation Task Dialog

  	/// <summary>
  	/// Display the task dialog indicating that the database could not be activated on the
  	/// specified server or the database is unactivatable.
  	/// </summary>
  	/// <param name="dbConnection">The database that was being activated when the failure occurred; may be null.</param>
  	/// <param name="activationError"><see cref="DBActivationError"/> value that describes the failure that occurred.</param>
  	/// <param name="message">Extended message associated with why the activation failed (may be null or empty).</param>
  	/// <param name="parent">The windows handle of the parent window - used to display
  	/// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
  	public static void ShowDBActivationFailed(ConnectionInfo dbConnection, 
																							DBActivationError activationError, 
																							string message, 
																							IntPtr parent)
  	{
  		#region Task Dialog Setup

  		TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
  		taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
  		taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
  		taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;

			// A null connection is rendered as the no-standard-database text, so every case below
			// can format it safely.
			string databaseDisplayString = dbConnection == null ? DataSourceStrings.NoStandardDatabase : ConnectionInfoRenderer.BuildDisplayString(dbConnection);
			switch (activationError)
  		{
  			case DBActivationError.CommunicationFailure:
  				taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_CommunicationFailure;
  				taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
  				                                      DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_CommunicationFailure,
  				                                      databaseDisplayString);
  				break;
  			case DBActivationError.DBNotActivated:
  				taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_DBNotActivated;
  				taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
  				                                      DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_DBNotActivated,
  				                                      databaseDisplayString);
  				break;
  			case DBActivationError.InvalidActivationCode:
					taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_InvalidActivationCode;
					taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
					                                      DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_InvalidActivationCode,
																								databaseDisplayString);
  				break;
				case DBActivationError.InvalidDBChecksum:
					taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_DBInvalidChecksum;
					taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
					                                      DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_DBInvalidChecksum,
																								databaseDisplayString);
					break;
				case DBActivationError.InvalidDBActivationInfo:
  				taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_InvalidDBActivationInfo;
					taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
																								DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_InvalidDBActivationInfo,
																								databaseDisplayString);
  				break;
				case DBActivationError.InvalidGlobalDataSourceId:
					taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_InvalidGlobalDataSourceId;
					taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
																								DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_InvalidGlobalDataSourceId,
																								databaseDisplayString);
  				break;
				case DBActivationError.InvalidRegistrationName:
					taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_InvalidRegistrationName;
					taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
																								DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_InvalidRegistrationName,
																								databaseDisplayString);
  				break;
				case DBActivationError.Unauthorized:
					taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_Unauthorized;
					taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
																								DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_Unauthorized,
																								databaseDisplayString);
  				break;
				case DBActivationError.UnsupportedVersion:
					taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_UnsupportedVersion;
					taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
																								DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_UnsupportedVersion,
																								databaseDisplayString);
  				break;
  			// Error values without their own case reuse the not-activated wording, so new enum
  			// members still produce a readable dialog.
  			default:
  				taskSetup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_DBNotActivated;
  				taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
  				                                      DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_DBNotActivated,
  				                                      databaseDisplayString);
  				break;
  		}

			// Expanded details are set only when a message exists. Otherwise the dialog has no
			// details area text.
			if (!String.IsNullOrEmpty(message))
			{
				taskSetup.ExpandedInformationText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
			                                          DataSourceStrings.ShowDBActivationFailedTaskDlg_ExpandedInfo,
			                                          message);
			}
			taskSetup.Flags = TaskDialogFlags.None;
  		taskSetup.FooterIcon = TaskDialogIcon.None;
  		taskSetup.MainIcon = TaskDialogIcon.Warning;
  		taskSetup.VerificationText = String.Empty;
  		taskSetup.Width = 0;
  		taskSetup.WindowTitleText = DataSourceStrings.ShowDBActivationFailedTaskDlg;

  		#endregion

  		// Display the task dialog
  		TaskDialogIndirect.Show(taskSetup);
  	}

  	#endregion

		#region Retrieve Estimate Lock Info Failed Task Dialog

		/// <summary>
		/// Display the task dialog indicating that information related to the specified estimate
		/// could not be retrieved.
		/// </summary>
		/// <param name="connectionInfo">The estimate for which a lock state was requested.</param>
		/// <param name="message">Message that describes the reason for the failure; may be null or empty.</param>
		/// <param name="parent">The windows handle of the parent window - used to display
		/// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
		public static void ShowRetrieveEstimateLockInfoFailed(EstimateConnectionInfo connectionInfo,
																													string message,
																													IntPtr parent)
		{
			if (connectionInfo == null)
				throw new System.ArgumentNullException("connectionInfo");

			#region Task Dialog Setup

			TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
			taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;

			// The message is substituted as-is. A null message formats as an empty string, so the
			// content just lacks the reason.
			taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
																						DataSourceStrings.RetrieveLockInfoFailedTaskDialog_Content, 
																						ConnectionInfoRenderer.BuildDisplayString(connectionInfo),
																						message);
			taskSetup.Flags = TaskDialogFlags.None;
			taskSetup.FooterIcon = TaskDialogIcon.None;
			taskSetup.MainIcon = TaskDialogIcon.Error;
			taskSetup.MainInstructionText = DataSourceStrings.RetrieveLockInfoFailedTaskDialog_MainInstruction;
			taskSetup.VerificationText = String.Empty;
			taskSetup.Width = 0;
			taskSetup.WindowTitleText = DataSourceStrings.RetrieveLockInfoFailedTaskDialog;

			#endregion

			// Display the task dialog
			TaskDialogIndirect.Show(taskSetup);
		}

		#endregion

  	#region Estimate In Use Task Dialog

  	/// <summary>
  	/// Re-query the estimate described by <paramref name="connectionInfo"/> to get its lock state and
		/// show the matching message for when the estimate is in use or no longer in use.
  	/// </summary>
  	/// <param name="connectionInfo">Estimate connection info.</param>
  	/// <param name="parent">Designated Owner of the dialog.</param>
  	/// <remarks>This may be called from a dispatcher thread and will pump the message queue.</remarks>
  	public static void ShowEstimateInUseVerifyLock(EstimateConnectionInfo connectionInfo, IntPtr parent)
  	{
  	  if (connectionInfo == null)
  	    throw new ArgumentNullException("connectionInfo");

      try
      {
				// Get the estimate info for the estimate
				var estimateInfo = new Data.EstimateDBService(connectionInfo.DBConnectionInfo).ReadEstimateInfoInternal(connectionInfo.Identity);

        // Passing false means the do-not-ask setting is neither honoured nor updated on this path.
        ShowEstimateInUse(estimateInfo, connectionInfo, false, parent);
      }
      catch (System.Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
				// In case there was an error thrown, show the generic error message
				ShowRetrieveEstimateLockInfoFailed(connectionInfo, e.Message, parent);
      }
  	}

    /// <summary>
    /// Show a task dialog for when an estimate is in use. If the estimate in <paramref name="estimateInfo"/> is
    /// no longer in use a message saying so is shown instead.
    /// </summary>
    /// <param name="estimateInfo">The estimate that was opened in read only mode because somebody is currently editing this estimate.</param>
    /// <param name="connectionInfo">Estimate connection info.</param>
    /// <param name="supportsDoNotAsk">Flag indicating whether to support the Do Not Ask Me Again checkbox on the message.</param>
    /// <param name="parent">Designated Owner of the dialog.</param>
    /// <remarks>This may be called from a dispatcher thread and will pump the message queue.</remarks>
  	public static void ShowEstimateInUse(EstimateInfo estimateInfo, EstimateConnectionInfo connectionInfo, bool supportsDoNotAsk, IntPtr parent)
  	{
  	  if (estimateInfo == null)
  	    throw new ArgumentNullException("estimateInfo");

  	  // The opt-out is checked before the lock state, so an opted-out caller also never sees the
  	  // "no longer in use" message.
  	  if (supportsDoNotAsk && 
			    DorriVia.Messaging.Properties.Settings.Default.DoNotAskEstimateInUseTaskDialog)
		    return;

      // If the estimate is no longer locked, a plain message box replaces the task dialog and the
      // do-not-ask setting is not saved.
      if (estimateInfo.LockState == EstimateLockState.None)
  	  {
        // The display string comes from the estimate info's own connection, not from the
        // connectionInfo argument.
        string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(estimateInfo.ConnectionInfo);

        System.Windows.Forms.MessageBox.Show(
          String.Format(System.Globalization.CultureInfo.CurrentCulture, DataSourceStrings.EstimateNoLongerInUseMsg, connectionDisplayString),
          DataSourceStrings.EstimateNoLongerInUseTitle,
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Warning);

        return;
  	  }

			#region Task Dialog Setup

			TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
			taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      // The lock details text is built by the estimate info itself from the supplied connection.
      taskSetup.ContentText = estimateInfo.GetDetailedMessage(connectionInfo);
			taskSetup.ExpandedInformationText = DataSourceStrings.EstimateInUseTaskDialog_ExpandedInfo;
			taskSetup.Flags = TaskDialogFlags.None;
			taskSetup.FooterIcon = TaskDialogIcon.None;
			HyperlinkBuilders.BuildLockUnlockHyperlink(taskSetup);
			taskSetup.MainIcon = TaskDialogIcon.Warning;
			taskSetup.MainInstructionText = DataSourceStrings.EstimateInUseTaskDialog_MainInstruction;
			taskSetup.VerificationText = String.Empty;
			// The verification checkbox appears only when do-not-ask is supported. With empty text
			// no checkbox is shown.
			if (supportsDoNotAsk)
				taskSetup.VerificationText = TaskDialogSetup.DoNotAskMeAgainText;
  		taskSetup.Width = 0;
  		taskSetup.WindowTitleText = DataSourceStrings.EstimateInUseTaskDialog;

			#endregion

			// Display the task dialog
			TaskDialogIndirect.Show(taskSetup);

			// Save the DoNotAskAgain setting
			if (supportsDoNotAsk)
			{
				// The opt-out is saved only when the checkbox was offered, so a dialog without it
				// cannot clear a stored choice.
				DorriVia.Messaging.Properties.Settings.Default.DoNotAskEstimateInUseTaskDialog = taskSetup.IsVerificationChecked;
				DorriVia.Messaging.Properties.Settings.Default.Save();
			}
		}

		/// <summary>
		/// Show a task dialog for multiple estimates when at least one of them is in use, else show a
		/// task dialog letting the user know that the estimate info is out of date.
		/// </summary>
		/// <param name="estimatesInfo">The information for the estimates.</param>
		/// <param name="parent">Designated Owner of the dialog.</param>
		public static void ShowMultipleEstimatesInUse(IList<Data.EstimateInfo> estimatesInfo, IntPtr parent)
		{
			if (estimatesInfo == null)
				throw new ArgumentNullException("estimatesInfo");

			// All() returns true for an empty list, so an empty list shows the "no longer in use"
			// message rather than an empty in-use list.
			if (estimatesInfo.All(estimateInfo => estimateInfo.LockState == EstimateLockState.None))
			{
				// The format call has no arguments, so the text is shown as it stands.
				System.Windows.Forms.MessageBox.Show(
				  String.Format(System.Globalization.CultureInfo.CurrentCulture, DataSourceStrings.MultipleEstimatesNoLongerInUseMsg),
				  DataSourceStrings.MultipleEstimatesNoLongerInUseTitle,
				  System.Windows.Forms.MessageBoxButtons.OK,
				  System.Windows.Forms.MessageBoxIcon.Warning);

				return;
			}

      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      // Only estimates that are still locked are listed. For example, if 3 are passed and 1 is now
      // unlocked, 2 names appear.
      string estimatesDisplayString = ConnectionInfoRenderer.BuildRangeDisplayString(ExtractLockedConnectionInfo(estimatesInfo));
      StringBuilder contentText = new StringBuilder();
			// AppendLine plus two more give a double blank line between the heading and the list
			// of names.
			contentText.AppendLine(DataSourceStrings.MultipleEstimatesInUseTaskDialog_Content);
      contentText.AppendLine();
      contentText.AppendLine();
      contentText.Append(estimatesDisplayString);
      taskSetup.ContentText = contentText.ToString();
      // This clears the hide-details label set above, leaving only the collapsed label for the
      // expand toggle.
      taskSetup.ExpandedControlText = String.Empty;
      taskSetup.ExpandedInformationText = DataSourceStrings.EstimateInUseTaskDialog_ExpandedInfo;
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
			HyperlinkBuilders.BuildLockUnlockHyperlink(taskSetup);
			taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.MainInstructionText = DataSourceStrings.MultipleEstimatesInUseTaskDialog_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.MultipleEstimatesInUseTaskDialog;

      #endregion

      // Display the task dialog
      TaskDialogIndirect.Show(taskSetup);
    }

	  private static IEnumerable<ConnectionInfo> ExtractLockedConnectionInfo(IEnumerable<Data.EstimateInfo> estimatesInfo)
	  {
			if(estimatesInfo == null)
				throw new ArgumentNullException("estimatesInfo");

		  // Each estimate's connection is cast to the base ConnectionInfo type so it fits the
		  // renderer's range signature.
		  return estimatesInfo
						.Where(estimateInfo => estimateInfo.LockState != EstimateLockState.None)
						.Select(estimateInfo => estimateInfo.ConnectionInfo)
						.Cast<ConnectionInfo>().ToList();
	  }

    #endregion

    #region Estimate Does Not Exist
    /// <summary>
    /// Display the task dialog that saying that the Estimate doesn't exist in the database.
    /// </summary>
    /// <param name="connectionInfo">Connection info for estimate attempting to be opened.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowEstimateDoesNotExist(ConnectionInfo connectionInfo, IntPtr parent)
    {
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");

      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.EstimateDoesNotExistTaskDlg_Content,
                                            connectionDisplayString);
      // Only the expanded label is set, so the collapsed toggle keeps whatever the built setup
      // provides.
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
			taskSetup.ExpandedInformationText = DataSourceStrings.EstimateDoesNotExistTaskDlg_ExpandedInfo;
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.MainInstructionText = DataSourceStrings.EstimateDoesNotExistTaskDlg_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
			taskSetup.WindowTitleText = DataSourceStrings.EstimateDoesNotExistTaskDlg;

      #endregion

      // Display the task dialog
      TaskDialogIndirect.Show(taskSetup);
    }
    #endregion

    #region Server Or Database Connect Failure
    /// <summary>
    /// Displays task dialogs explaining why the application could not connect to a database or server.
    /// </summary>
    /// <param name="connection">The database or server that the user was attempting to open when the failure occurred; cannot be null.</param>
    /// <param name="message">Message associated with the exception that occurred while
    /// trying to connect to the data source.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowOpenDBServerNotAvailable(ConnectionInfo connection, string message, IntPtr parent)
    {
      if (connection == null)
        throw new ArgumentNullException("connection");

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.OpenDBServerNotAvailableTaskDialog_MainInstruction;

      StringBuilder expandedInformation = new StringBuilder();

      var estimateConnectionInfo = connection as EstimateConnectionInfo;
      if (estimateConnectionInfo != null)
      {
				// An empty estimate name is replaced with the unknown-estimate text, so the quoted
				// name is never blank.
				string estimateName = (!String.IsNullOrEmpty(estimateConnectionInfo.Name)) ? estimateConnectionInfo.Name : DataSourceStrings.UnknownEstimate;
        // This uses the invariant culture because the pattern is fixed and only quotes the name.
        // For example, "estimate" and "Bid A" give: estimate 'Bid A'.
        string estimateNameText = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "{0} '{1}'",
                                                DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                estimateName);

        // The name goes in twice: once with its type label and quotes, and once bare for the
        // format string's second slot.
        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.OpenDBServerNotAvailableTaskDialog_Content,
                                              estimateNameText,
                                              estimateName);
        taskSetup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
      }
      else
      {
        // A database connection is tested after the estimate case, so an estimate never takes this
        // branch even if it derives from it.
        var databaseConnecion = connection as DBConnectionInfo;
        if (databaseConnecion != null)
        {
          // The quoted name here comes from the database's instance connection info.
          string databaseName = databaseConnecion.InstanceConnectionInfo.Name;
          string databaseNameText = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "{0} '{1}'",
                                                DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                databaseName);

          taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                DataSourceStrings.OpenDBServerNotAvailableTaskDialog_Content,
                                                databaseNameText,
                                                databaseName);
          taskSetup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
        }
        else
        {
          var serverInfo = connection as InstanceConnectionInfo;
          // A connection that is neither an estimate, a database nor an instance still gets a
          // dialog, using the unknown-server text.
          string serverName = serverInfo != null && !String.IsNullOrEmpty(serverInfo.Name) ? serverInfo.Name : DataSourceStrings.UnknownServer;
          string serverNameText = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "{0} '{1}'",
                                                DataSourceStrings.Server.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                serverName);

          taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                DataSourceStrings.OpenDBServerNotAvailableTaskDialog_Content,
                                                serverNameText,
                                                serverName);
          taskSetup.WindowTitleText = DataSourceStrings.OpenServerFailedTitle;
        }
      }

      if (!String.IsNullOrEmpty(message))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(message);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }
      expandedInformation.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;

			// This is added after all text is set so the helper can build on the final setup.
			HyperlinkBuilders.BuildSqlServerErrorHyperlink(taskSetup);

      TaskDialogIndirect.Show(taskSetup);
    }

    #endregion

    #region Database Not Supported
    /// <summary>
    /// Displays the task indicating why an Estimate or Database could not be opened because it is not in the correct format.
    /// </summary>
    /// <param name="connection">The connection info for the Estimate or Database that was attempted to be opened.</param>
    /// <param name="message">Associated error message.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowOpenDBNotSupported(ConnectionInfo connection, string message, IntPtr parent)
    {
      if (connection == null)
        throw new ArgumentNullException("connection");

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.OpenDBNotSupportedTaskDialog_MainInstruction;

      StringBuilder expandedInformation = new StringBuilder();
      var estimateConnectionInfo = connection as EstimateConnectionInfo;
      if (estimateConnectionInfo != null)
      {
        string estimateName = (!String.IsNullOrEmpty(estimateConnectionInfo.Name)) ? estimateConnectionInfo.Name : DataSourceStrings.UnknownEstimate;
        string estimateNameText = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "{0} '{1}'",
                                                DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                estimateName);
        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.OpenDBNotSupportedTaskDialog_Content,
                                              estimateNameText);
        taskSetup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
      }
      else
      {
        // A non-estimate connection must resolve to DB info here. The name is read without a null
        // check.
        DBConnectionInfo databaseConnecion = ConnectionInfoNavigator.GetDBConnectionInfo(connection);
        // An empty database name becomes the unknown-database text inside the quotes.
        string databaseName = (!String.IsNullOrEmpty(databaseConnecion.Name)) ? databaseConnecion.Name : DataSourceStrings.UnknownDatabase;
        string databaseNameText = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "{0} '{1}'",
                                                DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                databaseName);

        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.OpenDBNotSupportedTaskDialog_Content,
                                              databaseNameText);
        taskSetup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
      }

      if (!String.IsNullOrEmpty(message))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(message);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      // Unlike the other failures, no generic help text is appended. With no message, the details
      // area is empty.
      taskSetup.ExpandedInformationText = expandedInformation.ToString();
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      TaskDialogIndirect.Show(taskSetup);
    }
    #endregion

    #region Open DB Upgrade Required
    /// <summary>
    /// Displays the task dialog indicating why an Estimate or Database could not be opened because it is not the correct version.
    /// </summary>
    /// <param name="connection">The connection info for the Estimate or Database that was attempted to be opened.</param>
    /// <param name="message">Associated error message.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowOpenDBUpgradeRequired(ConnectionInfo connection, string message, IntPtr parent)
    {
      if (connection == null)
        throw new ArgumentNullException("connection");

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.OpenDBUpgradeRequiredTaskDialog_MainInstruction;

      StringBuilder expandedInformation = new StringBuilder();
      var estimateConnectionInfo = connection as EstimateConnectionInfo;
      if (estimateConnectionInfo != null)
      {
        string estimateName = (!String.IsNullOrEmpty(estimateConnectionInfo.Name)) ? estimateConnectionInfo.Name : DataSourceStrings.UnknownEstimate;
        string estimateNameText = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "{0} '{1}'",
                                                DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                estimateName);
        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.OpenDBUpgradeRequiredTaskDialog_Content,
                                              estimateNameText);
        taskSetup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
      }
      else
      {
        var databaseConnecion = ConnectionInfoNavigator.GetDBConnectionInfo(connection);
        // The same precondition applies as for the unsupported case: the connection must resolve
        // to DB info.
        string databaseName = (!String.IsNullOrEmpty(databaseConnecion.Name)) ? databaseConnecion.Name : DataSourceStrings.UnknownDatabase;
        string databaseNameText = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "{0} '{1}'",
                                                DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                databaseName);

        taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.OpenDBUpgradeRequiredTaskDialog_Content,
                                              databaseNameText);
        taskSetup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
      }

      if (!String.IsNullOrEmpty(message))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(message);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      // Only the trimmed error text, if any, is shown in the details.
      taskSetup.ExpandedInformationText = expandedInformation.ToString();
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      TaskDialogIndirect.Show(taskSetup);
    }
    #endregion

    #region Server Offline
    /// <summary>
    /// Displays the task dialog explaining why the associated SQL Server was offline.
    /// </summary>
    /// <param name="serverName">The name of the SQL Server; may be null or empty.</param>
    /// <param name="detailedErrorMessage">Message associated with why the server was offline.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowServerOffline(string serverName, string detailedErrorMessage, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;

      StringBuilder expandedInformation = new StringBuilder();
			// A null or empty server name is replaced so the content never shows an empty name.
			if (String.IsNullOrEmpty(serverName))
				serverName = DataSourceStrings.UnknownServer;
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      taskSetup.WindowTitleText = DataSourceStrings.ServerOfflineTaskDialog;
      taskSetup.MainInstructionText = DataSourceStrings.ServerOfflineTaskDialog_MainInstruction;
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.ServerOfflineTaskDialog_Content,
                                            serverName);

			expandedInformation.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;

			HyperlinkBuilders.BuildSqlServerErrorHyperlink(taskSetup);

			TaskDialogIndirect.Show(taskSetup);
    }
    #endregion

    #region ServerNotSupported
    /// <summary>
    /// Displays the task dialog indicating that the SQL server may be an unsupported version.
    /// </summary>
    /// <param name="serverName">The name of the SQL Server.</param>
    /// <param name="detailedErrorMessage">Message associated with the error.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowServerNotSupported(string serverName, string detailedErrorMessage, IntPtr parent)
    {
      var taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.ServerNotSupportedTaskDialog_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.ServerNotSupportedTaskDialog;

      var expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }
      // The server name is used unchecked. Null formats as empty text.
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.InvalidServerOperationTaskDialog_Content_Invalid,
                                            serverName);

      // This appends the database-not-supported help text rather than the connection-failure text
      // used by the offline dialog.
      expandedInformation.Append(DataSourceStrings.DBNotSupportedTaskDialog_ExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;

      HyperlinkBuilders.BuildSqlServerErrorHyperlink(taskSetup);

      TaskDialogIndirect.Show(taskSetup);
    }
    #endregion

    #region Database Not Supported
    /// <summary>
    /// Displays the task dialog indicating that the connection string/database combination for SQL server
    /// is not supported by the application.
    /// </summary>
    /// <param name="connectionInfo">Connection info that couldn't be opened.</param>
    /// <param name="detailedErrorMessage">Message associated with the error.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowDBNotSupported(ConnectionInfo connectionInfo, string detailedErrorMessage,
                                              IntPtr parent)
    {
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");
      #region Task Dialog Setup
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      StringBuilder expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }
      // The rendered name fills the content's only slot.
      string value = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.DBNotSupportedTaskDialog_Content, value);

      // The detailed error text, if any, precedes the fixed help text, separated by a blank line.
      expandedInformation.Append(DataSourceStrings.DBNotSupportedTaskDialog_ExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.MainInstructionText = DataSourceStrings.DBNotSupportedTaskDialog_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 0;
      taskSetup.WindowTitleText = DataSourceStrings.DBNotSupportedTaskDialog;
      #endregion
      // Display the task dialog
      TaskDialogIndirect.Show(taskSetup);
    }
    #endregion

    #region Datasources in use

    #region Force shutdown data source

	  /// <summary>
	  /// Displays the task dialog to get confirmation that the user wants to force the application 
	  /// to shutdown itself (or just the data source).
	  /// </summary>
		/// <param name="connectionInfo">The connection info that should be closed; cannot be null.</param>
	  /// <param name="applicationName">The name of the application.</param>
	  /// <param name="shutdownOption">The option representing what type of shutdown operation
		/// that is going to take place.</param>
		/// <param name="closeAllOpenDataSources">True if all data sources will be closed for the
		/// specified application, false if only the specified data source and associated data
		/// sources will be closed.</param>
	  /// <param name="errorMessage">The error message text; may be null or empty (will default to
		/// using the detailedErrorMessage if this is null or empty).</param>
	  /// <param name="detailedErrorMessage">The detailed error message; may be null or empty.</param>
	  /// <param name="parent">The windows handle of the parent window - used to display
	  /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
	  /// <returns>True if the user wants to close the application, or false otherwise.</returns>
	  public static bool ShowForceShutdownDataSource(ConnectionInfo connectionInfo, string applicationName, Diagnostics.ApplicationShutdownOption shutdownOption, bool closeAllOpenDataSources, string errorMessage, string detailedErrorMessage, IntPtr parent)
    {
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");

      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      taskSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      taskSetup.CommonButtons = TaskDialogCommonButtons.Close;
      // This default title is replaced below when the whole application is being shut down.
      taskSetup.WindowTitleText = DataSourceStrings.ForceShutdownDataSourceTaskDlg;

	    // An empty application name is replaced so the message always names something.
	    if (String.IsNullOrEmpty(applicationName))
				applicationName = DataSourceStrings.UnknownApplicationName;

	    var contentText = new StringBuilder();
			string connectionDisplayText = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
			// A full shutdown takes precedence, so closeAllOpenDataSources is ignored when the
			// option is Shutdown.
			if (shutdownOption == Diagnostics.ApplicationShutdownOption.Shutdown)
			{
				taskSetup.WindowTitleText = DataSourceStrings.ForceShutdownApplicationTaskDlg;
				contentText.Append(String.Format(System.Globalization.CultureInfo.CurrentCulture,
																				 DataSourceStrings.ForceShutdownDataSourceTaskDlg_Content, 
																				 connectionDisplayText, applicationName));
			}
			else if (closeAllOpenDataSources)
			{
				contentText.Append(String.Format(System.Globalization.CultureInfo.CurrentCulture,
															DataSourceStrings.ForceShutdownDataSourceTaskDlg_Content_CloseDataSource,
															connectionDisplayText, applicationName));
			}
			else
			{
				contentText.Append(String.Format(System.Globalization.CultureInfo.CurrentCulture,
															DataSourceStrings.ForceShutdownDataSourceTaskDlg_Content_AllDataSourcesClosed,
															connectionDisplayText, applicationName));
			}

			// The extra shutdown sentence follows the main text, joined by one space.
			if (shutdownOption == Diagnostics.ApplicationShutdownOption.Shutdown)
			{
				contentText.Append(" ");
				contentText.Append(DataSourceStrings.ForceShutdownMainContentAppendMsg);
			}

			taskSetup.ContentText = contentText.ToString();

			// Add application close options and update the column widths
			TaskDialogHelper.AddApplicationCloseOptions(taskSetup, shutdownOption);

			// The toggle labels are cleared after the close options are added, overriding the
			// show/hide labels set at the start.
			taskSetup.CollapsedControlText = String.Empty;
			taskSetup.ExpandedControlText = String.Empty;

			// Append the error messages to the expanded information area
			TaskDialogHelper.AddErrorInfoToExpandedArea(taskSetup, errorMessage, detailedErrorMessage);

			// The OR keeps any flags the helpers already set while adding hyperlinks.
			taskSetup.Flags |= TaskDialogFlags.EnableHyperlinks;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.MainInstructionText = DataSourceStrings.ForceShutdownDataSourceTaskDlg_MainInstruction;
      taskSetup.VerificationText = String.Empty;
			// This dialog uses a fixed width of 250 instead of 0, as the other shutdown prompts
			// do.
			taskSetup.Width = 250;

      #endregion

			// Display the task dialog
			TaskDialogResult result = TaskDialogIndirect.Show(taskSetup, TaskDialogEmulationMode.AllowAlways);
			// What the result means depends on the shutdown option, so the helper converts it
			// rather than this method comparing buttons.
			return TaskDialogHelper.ConvertShutdownResult(shutdownOption, result);
    }

    #endregion

    #region Estimate opened in Estimating task dialog

    /// <summary>
    /// Display the task dialog asking the user if they want to shutdown Estimating or close the
    /// estimate that they are about to open.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the estimate opened in Estimating.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <returns>True if the user wants to close Estimating, or false otherwise.</returns>
    public static bool ShowEstimateOpenedInEstimatingTaskDialog(ConnectionInfo connectionInfo,
                                                                IntPtr parent)
    {
      if (connectionInfo == null)
        throw new System.ArgumentNullException("connectionInfo");

      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.None;

      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.EstimateOpenedInEstimatingTaskDialog_Content,
                                            ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
      taskSetup.Flags = TaskDialogFlags.UseCommandLinks;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.MainInstructionText = DataSourceStrings.EstimateOpenedInEstimatingTaskDialog_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 250;
      taskSetup.WindowTitleText = DataSourceStrings.EstimateOpenedInEstimatingTaskDialog;

      TaskDialogButton closeEstimatingButton = new TaskDialogButton();
      // The ids 100 and 101 only need to differ from each other and from the common results. Only
      // 100 is tested.
      closeEstimatingButton.ButtonId = 100;
      closeEstimatingButton.ButtonText = DataSourceStrings.EstimateOpenedInEstimatingTaskDialog_CommandLinkButton1;
      TaskDialogButton closeEstimateButton = new TaskDialogButton();
      closeEstimateButton.ButtonId = 101;
      closeEstimateButton.ButtonText = DataSourceStrings.EstimateOpenedInEstimatingTaskDialog_CommandLinkButton2;
      taskSetup.Buttons.Add(closeEstimatingButton);
      taskSetup.Buttons.Add(closeEstimateButton);

      #endregion

      // Display the task dialog
      TaskDialogResult result = TaskDialogIndirect.Show(taskSetup);
      // Any result except the close-Estimating button, including closing the window, returns
      // false.
      return result == (TaskDialogResult)closeEstimatingButton.ButtonId;
    }
    #endregion

    #region Multiple Estimates opened in Estimating task dialog

    /// <summary>
    /// Display the task dialog asking the user if they want to shutdown Estimating or close
    /// the estimate that they are about to open.
    /// </summary>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <returns>True if the user wants to close Estimating, or false otherwise.</returns>
    public static bool ShowMultipleEstimatesOpenedInEstimatingTaskDialog(IntPtr parent)
    {
      #region Task Dialog Setup

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.None;

      taskSetup.ContentText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog_Content;
      taskSetup.Flags = TaskDialogFlags.UseCommandLinks;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.MainInstructionText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog_MainInstruction;
      taskSetup.VerificationText = String.Empty;
      taskSetup.Width = 250;
      taskSetup.WindowTitleText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog;

      TaskDialogButton closeEstimatingButton = new TaskDialogButton();
      closeEstimatingButton.ButtonId = 100;
      closeEstimatingButton.ButtonText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog_CommandLinkButton1;
      TaskDialogButton closeEstimateButton = new TaskDialogButton();
      closeEstimateButton.ButtonId = 101;
      closeEstimateButton.ButtonText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog_CommandLinkButton2;
      taskSetup.Buttons.Add(closeEstimatingButton);
      taskSetup.Buttons.Add(closeEstimateButton);

      #endregion

      // Display the task dialog
      TaskDialogResult result = TaskDialogIndirect.Show(taskSetup);
      // As in the single-estimate version, only button 100 yields true.
      return result == (TaskDialogResult)closeEstimatingButton.ButtonId;
    }
    #endregion

    #endregion

    #region Catalog DB Erorr Handling Task Dialogs

    /// <summary>
    /// Show a task dialog to indicate that the catalog database <paramref name="connectionInfo"/> could not be read.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database that could not be read.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <param name="detailedErrorMessage">Error message that describes the issue reading the catalog db.</param>
    public static void ShowCatalogDBReadFailed(ConnectionInfo connectionInfo, string detailedErrorMessage, IntPtr parent)
    {
      // This overload is the default form and always uses the error icon.
      ShowCatalogDBReadFailed(connectionInfo, detailedErrorMessage, TaskDialogIcon.Error, parent);
    }

    /// <summary>
    /// Show a task dialog to indicate that the catalog database <paramref name="connectionInfo"/> could not be read.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database that could not be read.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <param name="detailedErrorMessage">Error message that describes the issue reading the catalog db.</param>
    /// <param name="mainIcon">Task dialog icon to use in the dialog.</param>
    public static void ShowCatalogDBReadFailed(ConnectionInfo connectionInfo, string detailedErrorMessage, TaskDialogIcon mainIcon, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.CatalogDBReadFailedTaskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.CatalogDBReadFailedTaskDlg;

      StringBuilder expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      // A null connection is allowed and shows the no-database text.
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.CatalogDBReadFailedTaskDlg_Content,
                                            (connectionInfo == null) ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));

      expandedInformation.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      // The caller chooses the icon, so the same wording can be shown as a warning or an error.
      taskSetup.MainIcon = mainIcon;
      taskSetup.VerificationText = string.Empty;
      taskSetup.Width = 0;

      HyperlinkBuilders.BuildSqlServerErrorHyperlink(taskSetup);

      TaskDialogIndirect.Show(taskSetup);
    }

    /// <summary>
    /// Show a task dialog to indicate that the catalog database <paramref name="connectionInfo"/> could not be read because 
    /// of an authorization problem.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database that could not be read.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <param name="detailedErrorMessage">Error message that describes the issue reading the catalog db.</param>
    public static void ShowCatalogDBReadNotAuthorized(ConnectionInfo connectionInfo, string detailedErrorMessage, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.CatalogDBReadNotAuthorizedTaskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.CatalogDBReadNotAuthorizedTaskDlg;

      StringBuilder expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.CatalogDBReadNotAuthorizedTaskDlg_Content,
                                            (connectionInfo == null) ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));

      expandedInformation.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      // The security icon marks this as a permission problem rather than a connection failure.
      taskSetup.MainIcon = TaskDialogIcon.SecurityError;
      taskSetup.VerificationText = string.Empty;
      taskSetup.Width = 0;

      HyperlinkBuilders.BuildSqlServerErrorHyperlink(taskSetup);

      TaskDialogIndirect.Show(taskSetup);
    }

    /// <summary>
    /// Show a task dialog to indicate that the catalog database <paramref name="connectionInfo"/> could not be read.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database that could not be read.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowCatalogDBNotAvailable(ConnectionInfo connectionInfo, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.CatalogDBNotAvailableTaskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.CatalogDBNotAvailableTaskDlg;

      StringBuilder expandedInformation = new StringBuilder();
      // No error message is taken, so the details hold only the fixed help text.
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.CatalogDBNotAvailableTaskDlg_Content,
                                            (connectionInfo == null) ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));

      expandedInformation.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = string.Empty;
      taskSetup.Width = 0;

      HyperlinkBuilders.BuildSqlServerErrorHyperlink(taskSetup);

      TaskDialogIndirect.Show(taskSetup);
    }

    /// <summary>
    /// Show a task dialog to indicate that the catalog database <paramref name="connectionInfo"/> could not be saved.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database that could not be saved.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <param name="detailedErrorMessage">Error message that describes the issue saving the catalog db.</param>
    public static void ShowCatalogDBSaveFailed(ConnectionInfo connectionInfo, string detailedErrorMessage, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.CatalogDBSaveFailedTaskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.CatalogDBSaveFailedTaskDlg;

      StringBuilder expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.CatalogDBSaveFailedTaskDlg_Content,
                                            (connectionInfo == null) ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));

      expandedInformation.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = string.Empty;
      taskSetup.Width = 0;

      HyperlinkBuilders.BuildSqlServerErrorHyperlink(taskSetup);

      TaskDialogIndirect.Show(taskSetup);
    }

    /// <summary>
    /// Show a task dialog to indicate that the catalog database <paramref name="connectionInfo"/> could not be saved because
    /// of an authorization problem.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database that could not be saved.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <param name="detailedErrorMessage">Error message that describes the issue saving the catalog db.</param>
    public static void ShowCatalogDBEditNotAuthorized(ConnectionInfo connectionInfo, string detailedErrorMessage, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.CatalogDBEditNotAuthorizedTaskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.CatalogDBEditNotAuthorizedTaskDlg;

      StringBuilder expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.CatalogDBEditNotAuthorizedTaskDlg_Content,
                                            (connectionInfo == null) ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
      // Only the trimmed error text is shown. No generic connection help is appended for an edit
      // refusal.
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      // The shield icon is used here, unlike the security-error icon in the read case.
      taskSetup.MainIcon = TaskDialogIcon.Shield;
      taskSetup.VerificationText = string.Empty;
      taskSetup.Width = 0;

      TaskDialogIndirect.Show(taskSetup);
    }

    #endregion

    #region Authorization Manager DB Error Handling Task Dialogs

    /// <summary>
    /// Show a task dialog to indicate that the data for authorization manager failed to load from 
    /// the catalog database <paramref name="connectionInfo"/>.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database that could not be read.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <param name="detailedErrorMessage">Error message that describes the issue loading the
    /// authorization manager data from the specified catalog db.</param>
    public static void ShowAuthorizationManagerReadFailed(ConnectionInfo connectionInfo, string detailedErrorMessage, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.AuthorizationManagerReadFailedTaskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.AuthorizationManagerReadFailedTaskDlg;

      StringBuilder expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.AuthorizationManagerReadFailedTaskDlg_Content,
                                            (connectionInfo == null) ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));

      expandedInformation.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Error;
      taskSetup.VerificationText = string.Empty;
      // This dialog is wider (300) than the other catalog dialogs.
      taskSetup.Width = 300;

      HyperlinkBuilders.BuildSqlServerErrorHyperlink(taskSetup);

      TaskDialogIndirect.Show(taskSetup);
    }

    /// <summary>
    /// Show a task dialog to indicate that <paramref name="task"/> is not authorized.
    /// </summary>
    /// <param name="task">Task that is not authorized.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowTaskNotAuthorized(string task, IntPtr parent)
    {
      // An empty task name also throws ArgumentNullException, not ArgumentException.
      if(String.IsNullOrEmpty(task))
        throw new ArgumentNullException("task");

      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.TaskNotAuthorizedTaskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.TaskNotAuthorizedTaskDlg;
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.TaskNotAuthorizedTaskDlg_Content,
                                            task);

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.SecurityError;
      // Width is left as BuildSetup set it.
      taskSetup.VerificationText = string.Empty;

      TaskDialogIndirect.Show(taskSetup);
    }

    /// <summary>
    /// Show a task dialog to indicate that the database <paramref name="connectionInfo"/> has
    /// a sql permissions error.
    /// </summary>
    /// <param name="connectionInfo">Connection info for the database with the permissions error.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <param name="detailedErrorMessage">Error message that describes the permissions issue
    /// with the specified database.</param>
    public static void ShowSqlPermissionsError(ConnectionInfo connectionInfo, string detailedErrorMessage, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      taskSetup.MainInstructionText = DataSourceStrings.SqlPermissionsErrorTaskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.SqlPermissionsErrorTaskDlg;

      StringBuilder expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.SqlPermissionsErrorTaskDlg_Content,
                                            (connectionInfo == null) ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
      // Only the trimmed error text is shown, with no generic help appended.
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.SecurityError;
      taskSetup.VerificationText = string.Empty;

      TaskDialogIndirect.Show(taskSetup);
    }

    #endregion

    #region Standard Database Task Dialogs

    /// <summary>
    /// Show a task dialog to indicate that the lock operation could not be completed because of 
    /// an authorization issue.
    /// </summary>
    /// <param name="connectionInfo">Estimate or database connection info.</param>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    /// <param name="detailedErrorMessage">Error message that describes the issue with locking 
    /// the record in <paramref name="connectionInfo"/>.</param>
    public static void ShowEditNotAuthorized(ConnectionInfo connectionInfo, string detailedErrorMessage, IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;
      // Anything that is not an estimate, including null, is described as a database.
      string editTarget = connectionInfo is EstimateConnectionInfo ? DataSourceStrings.Estimate : DataSourceStrings.Database;
      taskSetup.MainInstructionText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                    DataSourceStrings.EditNotAuthorizedTaskDlg_MainInstruction,
                                                    editTarget.ToLower(System.Globalization.CultureInfo.CurrentCulture));
      taskSetup.WindowTitleText = DataSourceStrings.EditNotAuthorizedTaskDlg;

      StringBuilder expandedInformation = new StringBuilder();
      if (!String.IsNullOrEmpty(detailedErrorMessage))
      {
        string trimmedMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
        expandedInformation.Append(trimmedMessage);
        expandedInformation.AppendLine();
        expandedInformation.AppendLine();
      }

      // A null connection shows the no-database text. The target word is lowercased for use
      // mid-sentence.
      taskSetup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            DataSourceStrings.EditNotAuthorizedTaskDlg_Content,
                                            (connectionInfo == null) ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo),
                                            editTarget.ToLower(System.Globalization.CultureInfo.CurrentCulture));
      taskSetup.ExpandedInformationText = expandedInformation.ToString();

      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.SecurityError;
      taskSetup.VerificationText = string.Empty;

      TaskDialogIndirect.Show(taskSetup);
    }

    /// <summary>
    /// Shows a task dialog indicating that a Standard database that is checked out cannot be edited.
    /// </summary>
    /// <param name="parent">The windows handle of the parent window - used to display
    /// a modal dialog; IntPtr.Zero is allowed and means display as a modeless dialog.</param>
    public static void ShowStandardDBCheckedOutCannotBeEdited(IntPtr parent)
    {
      TaskDialogSetup taskSetup = TaskDialogHelper.BuildSetup(parent);
      taskSetup.CommonButtons = TaskDialogCommonButtons.Ok;

      taskSetup.MainInstructionText = DataSourceStrings.StandardDBCheckedOutCannotBeEditedTskDlg_MainInstruction;
      taskSetup.WindowTitleText = DataSourceStrings.StandardDBCheckedOutCannotBeEditedTaskDlg;
      // No name is substituted, so the content is the same for every checked-out database.
      taskSetup.ContentText = DataSourceStrings.StandardDBCheckedOutCannotBeEditedTaskDlg_Content;
      taskSetup.Flags = TaskDialogFlags.None;
      taskSetup.FooterIcon = TaskDialogIcon.None;
      taskSetup.MainIcon = TaskDialogIcon.Warning;
      taskSetup.VerificationText = string.Empty;

      TaskDialogIndirect.Show(taskSetup);
    }
    #endregion
  }
}
