/*
 * Modal about window owned by the main window. When it loads, it turns the view model's FolderPath
 * into a single chain of tree nodes, one per path segment, and expands it. The error-log button
 * hands off to the view model's SendLogs, and closing re-activates the owner.
 */
namespace renlaVio.Bridge.Presentation.Views
{
    using renlaVio.Bridge.Application.ViewModels;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.UILib;
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;

    [Export(typeof(IAboutView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AboutView : DevExpress.Xpf.Core.DXWindow, IAboutView
    {
        public AboutView()
        {
            this.InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;

            // - raise activated for parent view so it can show the element adorner
            this.Closing += (sender, args) =>
            {
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var dataContext = this.DataContext as AboutViewModel;
            if (string.IsNullOrEmpty(dataContext.FolderPath))
            {
                return;
            }

            // Splitting on backslashes gives one token per folder; empty tokens from doubled,
            // leading or trailing separators are skipped below, so "C:\Data\Bridge\" yields C:,
            // Data, Bridge and one empty token.
            var pathTokens = dataContext.FolderPath.Split('\\');
            TreeViewItem lastRoot = null;
            TreeViewItem lastTreeViewItem = null;

            // i counts only non-empty tokens, so the first non-empty one becomes the root and each
            // later one is nested under the node before it, giving C: > Data > Bridge.
            int i = 0;
            foreach (var token in pathTokens)
            {
                if (string.IsNullOrEmpty(token))
                {
                    continue;
                }

                if (i == 0)
                {
                    var treeViewItem = new TreeViewItem();
                    treeViewItem.Header = token;
                    TreeViewItemProps.SetIsRootLevel(treeViewItem, true);

                    this.foldersTree.Items.Add(treeViewItem);
                    lastRoot = treeViewItem;
                    lastTreeViewItem = treeViewItem;
                }
                else
                {
                    var treeViewItem = new TreeViewItem();
                    treeViewItem.Header = token;
                    lastTreeViewItem.Items.Add(treeViewItem);
                    lastTreeViewItem = treeViewItem;
                }

                i++;
            }

            // Expands the whole chain from the root; the loop over the root's direct children
            // repeats ExpandSubtree for any that have children of their own, and the root is then
            // scrolled into view.
            if (this.foldersTree.Items.Count > 0)
            {
                if (lastRoot != null)
                {
                    lastRoot.ExpandSubtree();
                    foreach (var child in lastRoot.Items)
                    {
                        var childItem = child as TreeViewItem;
                        if (childItem != null)
                        {
                            if (childItem.HasItems)
                            {
                                childItem.ExpandSubtree();
                            }
                        }
                    }
                }

                lastRoot.BringIntoView();
            }
        }

        private void btnSendErrorLog_Click(object sender, RoutedEventArgs e)
        {
            var dataContext = this.DataContext as AboutViewModel;
            // Sending the logs is left entirely to the view model.
            dataContext.SendLogs();
        }
    }
}
