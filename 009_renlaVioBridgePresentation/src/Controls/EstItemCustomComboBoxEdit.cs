/*
 * Extends the DevExpress combo box so that typed text not in the list is added as a new item and
 * selected. It also makes Left and Right count as editor keys at the text's edges.
 * CreateEditorSettings attaches the ProcessNewValue handler while returning EstItemComboBoxEditor
 * settings.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using System.Windows;
using System.Windows.Input;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class EstItemCustomComboBoxEdit : DevExpress.Xpf.Editors.ComboBoxEdit
    {
        protected override BaseEditSettings CreateEditorSettings()
        {
            // The handler is attached whenever settings are created, which ties new-value handling
            // to the editor's settings.
            this.ProcessNewValue += EstItemCustomComboBoxEdit_ProcessNewValue;
            return new EstItemComboBoxEditor();
        }

        /// <summary>
        /// Returns true for Left or Right when the caret is at position 0, at the end of
        /// DisplayText, or when all text is selected. With "12.5", caret 4 and Right, the result is
        /// true; with caret 2, base decides.
        /// </summary>
        protected override bool NeedsKey(Key key, ModifierKeys modifiers)
        {
            if (this.DisplayText != null)
            {
                if (this.CaretIndex == 0 || this.CaretIndex == this.DisplayText.Length || this.SelectedText == this.DisplayText)
                {
                    if (key == Key.Left || key == Key.Right)
                    {
                        return true;
                    }
                }
            }
            return base.NeedsKey(key, modifiers);
        }

        private void EstItemCustomComboBoxEdit_ProcessNewValue(DependencyObject sender, ProcessNewValueEventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            if (editor != null && editor.ItemsSource != null)
            {
                // Only a SortedObservableCollection<ComboboxItem> source gets the new item. Other
                // sources are left unchanged.
                var collection = editor.ItemsSource as SortedObservableCollection<ComboboxItem>;
                if (collection != null)
                {
                    // Input "  Foo " produces an item whose Id, Name and Description are all
                    // "Foo". A null DisplayText gives null fields.
                    var itemTrimed = e.DisplayText?.Trim();

                    var newItem = new ComboboxItem()
                    {
                        Id = itemTrimed,
                        Name = itemTrimed,
                        Description = itemTrimed,
                    };

                    collection.Add(newItem);
                    editor.ItemsSource = collection;
                    editor.SelectedItem = newItem;
                }
            }

            // The event is marked handled in every case, even when no item was added.
            e.Handled = true;
        }

    }

}
