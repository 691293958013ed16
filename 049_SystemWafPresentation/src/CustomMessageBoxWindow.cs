/*
 * Builds and runs a custom WPF message box. The message, caption, buttons, icon, optional hint and
 * one shared option checkbox are set through the constructors and internal properties before the
 * window is shown modally. Each constructor first runs the parameterless one, which loads the
 * XAML, takes the main window as owner when it is visible and hides the checkbox, then fills in
 * text, icon and buttons. Message text goes through FormatText, which turns <b>…</b> markers into
 * bold runs. A button click stores the matching MessageBoxResult and, for every button but Cancel,
 * copies the checkbox state into IsOptionSelected before closing; callers read both after
 * ShowDialog returns.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace System.Waf.Presentation
{
    /// <summary>
    /// Interaction logic for CustomMessageBoxWindow.xaml
    /// </summary>
    internal partial class CustomMessageBoxWindow : Window
    {
        #region Fields

        /// <summary>
        /// Backs DisplayDoNotShowMessageOption. Each option setter reads the other option's field,
        /// so turning one option off hides the shared checkbox only when the other option is also
        /// off.
        /// </summary>
        private bool _displayDoNotShowMessageOption;
        private bool _displayApplyToAllMessageOption;
        #endregion

        #region Constructors

        public CustomMessageBoxWindow()
        {
            InitializeComponent();
            // Only a visible main window becomes the owner, so a box raised before the main window
            // appears stands alone; callers can still replace Owner afterwards.
            if (Application.Current.MainWindow.IsVisible)
            {
                Owner = Application.Current.MainWindow;
            }
            // When the box closes, its owner, if it has one, is activated again so that it gets
            // focus back.
            Closing += delegate(object sender, CancelEventArgs args)
            {
                if (Owner != null)
                {
                    Owner.Activate();
                }
            };
            // The option checkbox starts hidden and appears only when one of the two option
            // properties is set to true.
            ckDoNotShowMessage.Visibility = Visibility.Collapsed;
        }

        internal CustomMessageBoxWindow(string message) : this()
        {
            Message = message;
            // With no image argument the icon slot is collapsed and a single OK button is shown.
            Image_MessageBox.Visibility = Visibility.Collapsed;
            DisplayButtons(MessageBoxButton.OK);
        }

        internal CustomMessageBoxWindow(string message, string caption) : this()
        {
            Message = message;
            Caption = caption;
            Image_MessageBox.Visibility = Visibility.Collapsed;
            DisplayButtons(MessageBoxButton.OK);
        }

        internal CustomMessageBoxWindow(string message, string caption, MessageBoxButton button) : this()
        {
           
            Message = message;
            Caption = caption;
            Image_MessageBox.Visibility = Visibility.Collapsed;
            DisplayButtons(button);
        }

        internal CustomMessageBoxWindow(string message, string caption, MessageBoxImage image) : this()
        {
            Message = message;
            Caption = caption;
            // DisplayImage makes the icon visible; the buttons default to a lone OK.
            DisplayImage(image);
            DisplayButtons(MessageBoxButton.OK);
        }

        internal CustomMessageBoxWindow(string message, string caption, MessageBoxButton button, MessageBoxImage image, bool setDefaultButton = true) : this()
        {
            Message = message;
            Caption = caption;
            // SetDefaultButton must be assigned before DisplayButtons, because the YesNo case
            // reads it to choose which button takes focus. It defaults to true, so callers that
            // pass no value get No focused in a Yes/No box.
            SetDefaultButton = setDefaultButton;
            // DisplayImage below sets the source and makes the image visible again, so this
            // constructor always shows an icon; MessageBoxImage.None maps to the Information icon.
            Image_MessageBox.Visibility = Visibility.Collapsed;
            DisplayButtons(button);
            DisplayImage(image);
        }
        #endregion

        internal string Caption
        {
            get { return this.Title; }
            set { this.Title = value; }
        }

        internal string Message
        {
            get { return TextBlock_Message.Text; }
            // The setter adds inline runs through FormatText. The getter returns the block's
            // combined text, which no longer holds the <b> markers.
            set { FormatText(value); }
        }

        internal string Hint
        {
            get { return TextBlock_Hint.Text; }
            set
            {
                TextBlock_Hint.Text = value;
                // A non-blank hint shows the hint line and restyles the main message in dark blue
                // (RGB 0, 51, 153) at size 16, so it heads the box above the hint. A null, empty
                // or whitespace hint only hides the hint line and leaves the message style
                // unchanged.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    TextBlock_Hint.Visibility = Visibility.Visible;
                    var style = new Style(typeof(TextBlock));
                    style.Setters.Add(new Setter(TextBlock.ForegroundProperty, new SolidColorBrush(Color.FromRgb(0, 51, 153)))); 
                    style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 16D));
                    TextBlock_Message.Style = style;
                }
                else
                {
                    TextBlock_Hint.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The colour of the main message, which heads the box when a hint is shown. It overrides
        /// the blue that a hint sets.
        /// </summary>
        internal Brush HeaderTitleForeground
        {
            get { return TextBlock_Message.Foreground; }
            // This is a local value, and in WPF a local value takes precedence over a style
            // setter, so it wins over the Hint style whichever is assigned first.
            set { TextBlock_Message.Foreground = value; }
        }

        /// <summary>
        /// Shows a caller-built (formatted) TextBlock in place of the plain message line.
        /// </summary>
        internal void DisplayTextBlock(TextBlock textBlock)
        {
            // The message's parent must be a Panel, or the cast throws. The new block is inserted
            // at the message's current index, so it takes that place in the layout. The original
            // is collapsed rather than removed, so Message still returns the earlier text.
            var panel = (Panel)TextBlock_Message.Parent;
            panel.Children.Insert(panel.Children.IndexOf(TextBlock_Message), textBlock);
            TextBlock_Message.Visibility = Visibility.Collapsed;
        }

        internal string OkButtonText
        {
            get { return Label_Ok.Content.ToString(); }
            // The label stores whatever Util.TryAddKeyboardAccellerator returns, so this getter
            // and the three below yield that content's string form, which need not equal the value
            // passed in.
            set { Label_Ok.Content = Util.TryAddKeyboardAccellerator(value); }
        }

        internal string CancelButtonText
        {
            get { return Label_Cancel.Content.ToString(); }
            set { Label_Cancel.Content = Util.TryAddKeyboardAccellerator(value); }
        }

        internal string YesButtonText
        {
            get { return Label_Yes.Content.ToString(); }
            set { Label_Yes.Content = Util.TryAddKeyboardAccellerator(value); }
        }

        internal string NoButtonText
        {
            get { return Label_No.Content.ToString(); }
            set { Label_No.Content = Util.TryAddKeyboardAccellerator(value); }
        }

        /// <summary>
        /// Gets or sets the return value of the Customer MessageBox.
        /// </summary>
        public MessageBoxResult Result
        {
            // Stays at its default, MessageBoxResult.None, when the window is closed without a
            // button, for example from the title bar.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the whether Option 'Do not show this message again' is shown.
        /// </summary>
        public bool DisplayDoNotShowMessageOption
        {
            get { return _displayDoNotShowMessageOption; }
            set
            {
                // Both option properties share one checkbox, and whichever is set to true last
                // decides its caption. Example: setting this to true and then
                // DisplayApplyToAllMessageOption to true shows "Apply to all items". Setting this
                // back to false afterwards keeps the checkbox visible, because the other option is
                // still on.
                _displayDoNotShowMessageOption = value;

                if (value)
                {
                    ckDoNotShowMessage.Content = "Don't show this message again";
                    ckDoNotShowMessage.Visibility = Visibility.Visible;
                }
                else if (!_displayApplyToAllMessageOption)
                {
                    ckDoNotShowMessage.Visibility = Visibility.Collapsed;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the whether Option 'Apply to all' is shown.
        /// </summary>
        public bool DisplayApplyToAllMessageOption
        {
            get { return _displayApplyToAllMessageOption; }
            set
            {
                _displayApplyToAllMessageOption = value;

                if (value)
                {
                    ckDoNotShowMessage.Content = "Apply to all items";
                    ckDoNotShowMessage.Visibility = Visibility.Visible;
                }
                else if (!_displayDoNotShowMessageOption)
                {
                    ckDoNotShowMessage.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsOptionSelected flag that is used to save the user preference whether to show this message or not.
        /// </summary>
        public bool IsOptionSelected
        {
            // Set by the OK, Yes and No handlers from the checkbox. Cancel leaves it at its
            // earlier value, which is false on a new window.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether No should get the focus instead of Yes in a confirmation (Yes/No) Dialog
        /// </summary>
        public bool SetDefaultButton
        {
            get;
            set;
        }

        public string ApplyToAllMessageOptionContent
        {
            // Reads and writes the shared checkbox caption, so it also relabels the "Don't show"
            // text when that option is the one shown. Set it after the option properties, because
            // turning either option on overwrites the caption.
            get { return ckDoNotShowMessage.Content.ToString(); }
            internal set { ckDoNotShowMessage.Content = value; }
        }

        /// <summary>
        /// Splitting on both tags and flipping bold after every part makes the odd-index parts
        /// bold. Example: "a &lt;b&gt;b&lt;/b&gt; c" gives "a ", "b", " c", added as plain, bold,
        /// plain. The flip ignores which tag was met, so "&lt;b&gt;x&lt;b&gt;y" also renders x
        /// bold, and a leading tag produces an empty first run. Runs are appended to the existing
        /// inlines. The message must not be null, since Split is called on it.
        /// </summary>
        private void FormatText(string message)
        {
            // simple text formatting with <b>...</b>
            string[] messageParts = message.Split(new [] { "<b>", "</b>" }, StringSplitOptions.None);
            bool bold = false;

            foreach (var part in messageParts)
	        {
                if (bold) 
	            {
		            TextBlock_Message.Inlines.Add(new Bold(new Run(part)));
	            } else
	            {
                    TextBlock_Message.Inlines.Add(new Run(part));
	            }

                bold = !bold;	
	    }
        }

        #region Overridden Methods

        /// <summary>Raises the <see cref="E:System.Windows.Window.SourceInitialized"/> event. </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data. </param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            // SourceInitialized fires once the native window handle exists, so
            // IconHelper.RemoveIcon runs at the first point a handle is available, before base
            // raises the event to other listeners.
            IconHelper.RemoveIcon(this);
            base.OnSourceInitialized(e);
        }

        #endregion

        #region Event Handling Methods

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel does not read the checkbox, so IsOptionSelected keeps its prior value.
            Result = MessageBoxResult.Cancel;
            Close();
        }

        private void Button_No_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate checkbox (IsChecked null) counts as not selected.
            this.IsOptionSelected = ckDoNotShowMessage.IsChecked.HasValue && ckDoNotShowMessage.IsChecked.Value;
            Result = MessageBoxResult.No;
            Close();
        }

        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            this.IsOptionSelected = ckDoNotShowMessage.IsChecked.HasValue && ckDoNotShowMessage.IsChecked.Value;
            Result = MessageBoxResult.OK;
            Close();
        }

        private void Button_Yes_Click(object sender, RoutedEventArgs e)
        {
            this.IsOptionSelected = ckDoNotShowMessage.IsChecked.HasValue && ckDoNotShowMessage.IsChecked.Value;
            Result = MessageBoxResult.Yes;
            Close();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Shows only the buttons for the requested set and gives one of them focus. Any value not
        /// matched by a case, including plain OK, falls to the default case and gets a lone OK
        /// button.
        /// </summary>
        private void DisplayButtons(MessageBoxButton button)
        {
            // set default button visibility
            switch (button)
            {
                case MessageBoxButton.OKCancel:
                    Button_OK.Visibility = Visibility.Visible;
                    Button_OK.Focus();
                    Button_Cancel.Visibility = Visibility.Visible;
                    Button_Yes.Visibility = Visibility.Collapsed;
                    Button_No.Visibility = Visibility.Collapsed;
                    break;
                case MessageBoxButton.YesNo:
                    Button_Yes.Visibility = Visibility.Visible;
                    // When SetDefaultButton is true, focus goes to No instead of Yes.
                    if (SetDefaultButton)
                    {
                        Button_No.Focus();
                    }
                    else
                    {
                        Button_Yes.Focus();
                    }

                    Button_No.Visibility = Visibility.Visible;
                    Button_OK.Visibility = Visibility.Collapsed;
                    Button_Cancel.Visibility = Visibility.Collapsed;
                    break;
                case MessageBoxButton.YesNoCancel:
                    Button_Yes.Visibility = Visibility.Visible;
                    Button_Yes.Focus();
                    Button_No.Visibility = Visibility.Visible;
                    Button_Cancel.Visibility = Visibility.Visible;
                    Button_OK.Visibility = Visibility.Collapsed;
                    break;
                default:
                    Button_OK.Visibility = Visibility.Visible;
                    Button_OK.Focus();
                    Button_Yes.Visibility = Visibility.Collapsed;
                    Button_No.Visibility = Visibility.Collapsed;
                    Button_Cancel.Visibility = Visibility.Collapsed;
                    break;
            }
        }
        
        /// <summary>
        /// MessageBoxImage has aliased values: Error and Stop equal Hand, Warning equals
        /// Exclamation, and Information equals Asterisk. These four cases therefore cover every
        /// named member, and None or any unnamed value falls back to the Information icon. The
        /// chosen system icon is converted for WPF through Util.ToImageSource.
        /// </summary>
        private void DisplayImage(MessageBoxImage image)
        {
            System.Drawing.Icon icon;

            switch (image)
            {
                case MessageBoxImage.Exclamation:
                    icon = System.Drawing.SystemIcons.Exclamation;
                    break;
                case MessageBoxImage.Hand:
                    icon = System.Drawing.SystemIcons.Hand;
                    break;
                case MessageBoxImage.Asterisk:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
                case MessageBoxImage.Question:
                    icon = System.Drawing.SystemIcons.Question;
                    break;
                case MessageBoxImage.None:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
                default:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
            }

            Image_MessageBox.Source = Util.ToImageSource(icon);
            Image_MessageBox.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
