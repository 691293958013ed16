using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;



namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// Interaction logic for EditableTextBlock.xaml
    /// </summary>
    public partial class EditableTextBlock : UserControl
    {
        /// <summary>
        /// Event that can be attached to notify the class user
        /// that the Text property has been modified.
        /// </summary>
        public event ChangedEventHandler Changed;

        /// <summary>
        /// Virtual method to raise the Changed event.
        /// </summary>
        /// <param name="e">Event arguments for this event.</param>
        protected virtual void OnChanged(System.EventArgs e)
        {
            ChangedEventHandler handler = Changed;
            if (handler != null)
                handler(this, e);
        }

        public bool IsModified { get; private set; }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public bool IsEditable
        {
            get
            {
                return (bool)GetValue(IsEditableProperty);
            }
            set
            {
                SetValue(IsEditableProperty, value);
            }
        }

        /// <summary>
        /// Always reads false on a control that is not editable, and a set is ignored in that case.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return IsEditable && (bool)GetValue(IsInEditModeProperty);
            }
            set
            {
                if (IsEditable)
                {
                    // Only on the false-to-true transition is the pre-edit text captured and the
                    // close flag reset, so later checks compare against this snapshot.
                    if (value == true && (bool)GetValue(IsInEditModeProperty) == false)
                    {
                        _editModeClosed = false;
                        oldText = Text;
                        Text = oldText;
                    }
                    SetValue(IsInEditModeProperty, value);
                }
            }
        }

        public string TextFormat
        {
            get { return (string)GetValue(TextFormatProperty); }
            set
            {
                // Only this CLR setter maps an empty format to "{0}"; bindings and XAML call
                // SetValue directly and skip this mapping.
                if (value == "")
                    value = "{0}";
                SetValue(TextFormatProperty, value);
            }
        }

        public string FormattedText
        {
            get
            {
                // For example, TextFormat "Item: {0}" and Text "Wall" give "Item: Wall".
                return string.Format(TextFormat, Text);
            }
        }

        /// <summary>
        /// Invokes the OnChanged virtual method if the Text has indeed been edited.
        /// If not, rolls back the to any previous pre-edit state.
        /// </summary>
        public void EndEdit()
        {
            // Outside edit mode this call does nothing, so calling it twice is harmless.
            if (!IsInEditMode)
                return;

            // string.Equals is an ordinal comparison, so a change of case alone counts as a
            // modification.
            if (!string.Equals(Text, oldText))
                IsModified = true;
            else
            {
                Text = oldText;
                IsModified = false;
            }
            // Makes the committed text the baseline for the next edit.
            oldText = Text;
            IsInEditMode = false;
            // Changed is raised only after leaving edit mode, and only when the text differs from
            // the snapshot.
            if (IsModified)
                OnChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Enters edit mode for editable controls.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            // Only a pressed left button enters edit mode.
            if (e.ChangedButton != MouseButton.Left ||
                e.ButtonState == MouseButtonState.Released)
                return;

            if (!IsEditable)
                return;

            IsInEditMode = true;
        }

        //Common Methods
        #region Textbox
        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            _txt = sender as TextBox;
            // Focus and a caret at the end let typing continue after the existing text.
            _txt.Focus();
            _txt.CaretIndex = _txt.Text.Length;
        }
        void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            _txtBlock = sender as TextBlock;
        }
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // After Enter or Escape has already closed the edit, the focus loss that follows is
            // not handled a second time.
            if (_editModeClosed) return;

            // Same commit rule as EndEdit: Changed is raised only when the text differs.
            IsInEditMode = false;

            if (!string.Equals(Text, oldText))
                IsModified = true;
            else
            {
                Text = oldText;
                IsModified = false;
            }

            if (IsModified)
                OnChanged(System.EventArgs.Empty);

        }
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) //Enter
            {
                IsInEditMode = false;
                _editModeClosed = true;
                if (!string.Equals(Text, oldText))
                    IsModified = true;
                else
                {
                    Text = oldText;
                    IsModified = false;
                }
            }

            // The snapshot is restored before edit mode is left, so the label shows the pre-edit
            // text.
            if (e.Key == Key.Escape) //Escape
            {
                _editModeClosed = true;
                Text = oldText;
                IsInEditMode = false;
            }
        }
        #endregion

        /// <summary>
        /// Handles changes to the IsEditable property.
        /// </summary>
        /// <param name="d">EditableTextBlock whose IsEditable property is changed.</param>
        /// <param name="e">Event arguments for the DependencyProperty.</param>
        static void OnIsEditableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles changes to the IsInEditMode property.
        /// </summary>
        /// <param name="d">EditableTextBlock whose IsInEditMode property is changed.</param>
        /// <param name="e">Event arguments for the DependencyProperty.</param>
        static void OnIsInEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EditableTextBlock etb = d as EditableTextBlock;
            if (etb != null && (bool)e.NewValue && !(bool)e.OldValue)
            {
                etb._editModeClosed = false;
                etb.oldText = etb.Text;
            }
        }

        /// <summary>
        /// Represents the method that will handle Changed events
        /// of the <see cref="EditableTextBlock"/> class.
        /// </summary>
        ///<param name="sender">The event sender instance.</param>
        ///<param name="e">The event arguments.</param>
        public delegate void ChangedEventHandler(object sender, System.EventArgs e);
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text",
            typeof(string),
            typeof(EditableTextBlock),
            new PropertyMetadata(""));

        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable",
            typeof(bool),
            typeof(EditableTextBlock),
            new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnIsEditableChanged)));

        /// <summary>
        /// Two-way by default, so a bound view model sees the control enter and leave edit mode.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode",
            typeof(bool),
            typeof(EditableTextBlock),
            new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnIsInEditModeChanged)));
        public static readonly DependencyProperty TextFormatProperty =
            DependencyProperty.Register("TextFormat",
            typeof(string),
            typeof(EditableTextBlock),
            new PropertyMetadata("{0}"));
        /// <summary>
        /// Text as it was when edit mode was entered.
        /// </summary>
        private string oldText;
        private static TextBox _txt;
        private static TextBlock _txtBlock;
        /// <summary>
        /// True once Enter or Escape has closed the current edit.
        /// </summary>
        private bool _editModeClosed;
        

        public EditableTextBlock()
        {
            InitializeComponent();
            // Focusable so the control can take keyboard focus; a null FocusVisualStyle removes
            // the focus rectangle.
            this.Focusable = true;
            this.FocusVisualStyle = null;
        }
    }
}
