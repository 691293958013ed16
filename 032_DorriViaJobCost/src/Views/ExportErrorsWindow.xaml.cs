/*
 * Shows export errors by making the given view model the window's data context, and closes the
 * window whenever that view model raises its close event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DorriVia.JobCost.ViewModels;

namespace DorriVia.JobCost.Views
{
  public sealed partial class ExportErrorsWindow
  {
    public ExportErrorsWindow(ExportErrorsWindowViewModel viewModel)
    {
      ViewModel = viewModel;
      InitializeComponent();
      ViewModel.CloseViewEvent += ViewModel_CloseViewEvent;
    }

    public ExportErrorsWindowViewModel ViewModel
    {
      // Yields null if the data context has since been set to an object of another type.
      get { return DataContext as ExportErrorsWindowViewModel; }
      private set { DataContext = value; }
    }

    void ViewModel_CloseViewEvent(object sender, EventArgs e)
    {
      Close();
    }
  }
}
