using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Sage.Wpf
{
    /// <summary>
    /// A combobox that can render a regular item differently from a specialized item
    /// A special item is identified by being an instance of <see cref="ComboCommand"/>.
    /// </summary>
    public partial class CommandCombo : ComboBox
    {
        public event EventHandler<TextChangedEventArgs> TextInputTextChanged;
        public event EventHandler<MouseButtonEventArgs> TextBoxMouseDown;
        public event EventHandler TextBoxHasKeyboardFocus;
        public event EventHandler TextBoxLostKeyboardFocus;

        /// <summary>
        /// Gets and sets the style for the command items
        /// </summary>
        public System.Windows.FontStyle CommandFontStyle { get; set; }

        /// <summary>
        /// Ges and sets the font weight for the command items
        /// </summary>
        public System.Windows.FontWeight CommandFontWeight { get; set; }

        /// <summary>
        /// Gets and sets the font stretch for the command items
        /// </summary>
        public System.Windows.FontStretch CommandFontStretch { get; set; }

        /// <summary>
        /// Gets and sets the font color for the command items
        /// </summary>
        public System.Windows.Media.Brush CommandFontBrush { get; set; }

        /// <summary>
        /// Gets the embedded text box
        /// </summary>
        public TextBox EmbeddedTextBox { get; private set; }

        public CommandCombo()
        {
            InitializeComponent();

            // Looked up by key in the control's own XAML resources. FindResource throws if the key
            // is missing.
            this.ItemTemplateSelector = (DataTemplateSelector)this.FindResource("templateSelector");

            CommandFontStyle = FontStyles.Italic;
            // Copies the combo's FontWeight once at construction. Later changes to FontWeight do
            // not reach command items.
            CommandFontWeight = FontWeight;
            CommandFontStretch = FontStretches.Medium;
            CommandFontBrush = Brushes.Black;
        }

        /// <summary>
        /// Removes all items that are not commands
        /// </summary>
        public void ClearItems()
        {
            // Command items and separators are kept. The matches are copied to a list first,
            // because Items cannot change while it is being enumerated.
            List<object> regularItems = this.Items.Cast<object>().Where(item => !(item is ComboCommand || item is Separator)).ToList();
            SelectedItem = null;
            foreach (var item in regularItems)
                Items.Remove(item);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            bool runDefaultSelection = true;
            // Only single-item additions are checked. SelectedItem has already changed when this
            // runs, so a false result only stops the SelectionChanged event; listeners such as the
            // prompt adorner are not told.
            if (e.AddedItems.Count == 1)
            {
                if (e.AddedItems[0] is ComboCommand comboCommand)
                {
                    // A command without a callback behaves like a regular item.
                    if (comboCommand.Callback != null)
                        runDefaultSelection = comboCommand.Callback(comboCommand.Key);
                }
            }

            if (runDefaultSelection)
                base.OnSelectionChanged(e);
            else
                e.Handled = true;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // The template part is fetched on render because the template is not applied in the
            // constructor. If the template has no such part, this lookup repeats on every render.
            if (EmbeddedTextBox == null)
            {
                EmbeddedTextBox = this.GetTemplateChild("PART_EditableTextBox") as TextBox;
                if (EmbeddedTextBox != null)
                {
                    EmbeddedTextBox.TextChanged += ComboBoxTextChanged;
                    EmbeddedTextBox.MouseDown += ComboBoxMouseDown;
                    EmbeddedTextBox.LostFocus += EmbeddedTextBoxLostFocus;
                }
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            // Raised in the tunnelling phase, so subscribers see clicks anywhere on the combo
            // before child elements handle them.
            TextBoxMouseDown?.Invoke(this, e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            if (EmbeddedTextBox != null && EmbeddedTextBox.IsKeyboardFocused)
            {
                TextBoxHasKeyboardFocus?.Invoke(EmbeddedTextBox, new EventArgs());
            }
        }

        private void ComboBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            TextInputTextChanged?.Invoke(this, e);
        }

        private void ComboBoxMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBoxMouseDown?.Invoke(this, e);
        }

        private void EmbeddedTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            TextBoxLostKeyboardFocus?.Invoke(this, new EventArgs());
        }
    }
}
