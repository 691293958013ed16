/*
 * Asks whether to create a new job for the given job number, returning true through the dialog
 * result for a new job and false for keeping the original.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DorriVia.JobCost.Views
{
  public partial class QueryToCreateNewJob : Window
  {
    public QueryToCreateNewJob(string strJobNumber)
    {
      this.InitializeComponent();
      // Fills the localized query format with the job number under the current culture.
      textblockInstructionText.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, DorriVia.JobCost.Resources.Strings.CreateNewJobQueryFormat, strJobNumber);
    }

    #region Event Handlers

    private void CreateNewJob_Click(object sender, RoutedEventArgs args)
    {
      DialogResult = true;
      Close();
    }

    private void UseOriginalJob_Click(object sender, RoutedEventArgs args)
    {
      DialogResult = false;
      Close();
    }
    #endregion
  }
}
