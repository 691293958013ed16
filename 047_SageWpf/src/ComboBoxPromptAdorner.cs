/*
 * Draws the prompt over a ComboBox and shows or hides it as the box's state changes. The
 * constructor hooks selection, enabled and focus events on the owner. For a CommandCombo it also
 * hooks the text and mouse events raised for the editable text box, then adds itself to the
 * adorner layer. Each handler adds or removes this adorner from the layer. The private adorning
 * flag records which state it is in, so Add and Remove are not repeated. Rendering pulls text,
 * font and brushes from ComboBoxInputPrompt's attached properties on the adorned element.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Sage.Wpf
{
    /// <summary>
    /// Provides an adorner for the ComboBox.
    /// <remarks>Note that this has dependancy on knowing about the ComboBox 
    /// template it is adorning- was the best solution given alteratives and time.
    /// </remarks>
    /// </summary>
    internal class ComboBoxPromptAdorner : Adorner
    {
        /// <summary>
        /// Horizontal inset for the text in device-independent units, also subtracted from the
        /// width the text may use.
        /// </summary>
        private const int LeftMargin = 10;
        private readonly ComboBox comboOwner;
        /// <summary>
        /// True while this adorner is in the layer as far as this class knows; each Add and Remove
        /// below checks and updates it.
        /// </summary>
        private bool adorning;

        /// <summary>
        /// Transparent zero-width pen, so the background rectangle has no visible outline; static
        /// and shared by all instances.
        /// </summary>
        private static readonly Pen BackPen = new Pen(Brushes.Transparent, 0.0);

        public ComboBoxPromptAdorner(UIElement element)
            : base(element)
        {
            // Mouse input passes through the prompt to the ComboBox beneath it.
            IsHitTestVisible = false;
            if (element is ComboBox)
            {
                comboOwner = element as ComboBox;
                comboOwner.SelectionChanged += ComboOwnerSelectionChanged;
                comboOwner.IsEnabledChanged += ComboOwnerIsEnabledChanged;
                comboOwner.LostFocus += ComboOwnerLostFocus;
                // Only a CommandCombo raises the text-changed and mouse-down events for its
                // embedded text box, which let typing and clicks decide the prompt's visibility.
                var comboOwnerWithTextInput = comboOwner as CommandCombo;
                if (comboOwnerWithTextInput != null )
                {
                    comboOwnerWithTextInput.TextInputTextChanged += ComboBoxOwnerTextInputTextChanged;
                    comboOwnerWithTextInput.TextBoxMouseDown += ComboBoxOwnerTextBoxMouseDown;
                }
            }

            // Adds itself at once when a layer exists, so constructing the adorner is enough to
            // show it.
            var layer = AdornerLayer.GetAdornerLayer(AdornedElement);

            if (layer != null)
                if (!adorning)
                {
                    layer.Add(this);
                    adorning = true;
                }
        }

        /// <summary>
        /// Write-only hook for code that adds this adorner to a layer itself, so the flag matches
        /// the layer.
        /// </summary>
        public bool Adorning
        {
            set { adorning = value; }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn before layout has given the adorner a non-zero size.
            if (!(RenderSize.Width > 0 && RenderSize.Height > 0))
                return;

            Typeface typeface = new Typeface(ComboBoxInputPrompt.GetPromptFontFamily(AdornedElement),
                ComboBoxInputPrompt.GetPromptFontStyle(AdornedElement), ComboBoxInputPrompt.GetPromptFontWeight(AdornedElement), ComboBoxInputPrompt.GetPromptFontStretch(AdornedElement));

            // FormattedText needs the pixels-per-DIP of the display this visual is on.
            var dpi = VisualTreeHelper.GetDpi(this);

            // Culture comes from the running application's UI thread, or the invariant culture
            // when there is no Application. The text is held to one line no wider than the element
            // minus the left margin, so a long prompt is trimmed rather than wrapped.
            var formattedText = new FormattedText(ComboBoxInputPrompt.GetPromptText(AdornedElement),
                Application.Current != null
                ? Application.Current.Dispatcher.Thread.CurrentUICulture
                : CultureInfo.InvariantCulture, FlowDirection.LeftToRight, typeface, ComboBoxInputPrompt.GetPromptFontSize(AdornedElement),
                ComboBoxInputPrompt.GetPromptColor(AdornedElement), dpi.PixelsPerDip)
            {
                MaxTextWidth = AdornedElement.RenderSize.Width - LeftMargin,
                MaxLineCount = 1
            };

            // Paints the prompt background across the whole element first, so the text sits on it.
            drawingContext.DrawRectangle(ComboBoxInputPrompt.GetPromptBackColor(AdornedElement), BackPen,
                                         new Rect(AdornedElement.RenderSize));
            // Vertically centred and clamped at the top. For a 24-high adorner and 16-high text, y
            // is (24 - 16) / 2 = 4; text taller than the adorner gets y = 0.
            drawingContext.DrawText(formattedText,
                                    new Point(LeftMargin,
                                              Math.Max((RenderSize.Height - formattedText.Height)/2, 0)));
        }

        /// <summary>
        /// LostFocus is routed, so OriginalSource tells which element inside the combo actually
        /// lost focus.
        /// </summary>
        private void ComboOwnerLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                UpdateAdornerOnTextBoxText(textBox);
            }
            else
            {
                // When the combo itself reports the loss while its embedded text box holds
                // keyboard focus, focus has moved into that box, and the update hides the prompt.
                var comboWithTextInput = e.OriginalSource as CommandCombo;
                if (comboWithTextInput != null && comboWithTextInput.EmbeddedTextBox != null && comboWithTextInput.EmbeddedTextBox.IsKeyboardFocused)
                    UpdateAdornerOnTextBoxText(comboWithTextInput.EmbeddedTextBox);
            }
        }

        /// <summary>
        /// Re-evaluates visibility against the clicked text box's focus and text.
        /// </summary>
        private void ComboBoxOwnerTextBoxMouseDown(object sender, MouseButtonEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                UpdateAdornerOnTextBoxText(textBox);
            }
        }

        /// <summary>
        /// Each edit re-evaluates visibility, so typing hides the prompt and clearing an unfocused
        /// box shows it again.
        /// </summary>
        private void ComboBoxOwnerTextInputTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                UpdateAdornerOnTextBoxText(textBox);
            }
        }

        private void ComboOwnerIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (comboOwner != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(AdornedElement);
                if (layer != null)
                {
                    // Enabling shows the prompt only when the combo's text is empty or whitespace;
                    // disabling always removes it.
                    if (comboOwner.IsEnabled)
                    {
                        if (!adorning && string.IsNullOrWhiteSpace(comboOwner.Text))
                        {
                            layer.Add(this);
                            adorning = true;
                        }
                    }
                    else
                    {
                        layer.Remove(this);
                        AdornedElement.Focus();
                        adorning = false;
                    }
                }
            }
            else
            {
                var layer = AdornerLayer.GetAdornerLayer(AdornedElement);

                if (layer != null)
                    if (!adorning)
                    {
                        layer.Add(this);
                        adorning = true;
                    }
            }
        }

        private void ComboOwnerSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selected item (index 0 or above) hides the prompt; a cleared selection (index -1)
            // shows it again.
            if (comboOwner != null && comboOwner.SelectedIndex >= 0)
            {
                var layer = AdornerLayer.GetAdornerLayer(AdornedElement);
                if (layer != null)
                {
                    layer.Remove(this);
                    adorning = false;
                }
            }
            else
            {
                var layer = AdornerLayer.GetAdornerLayer(AdornedElement);

                if (layer != null)
                    if (!adorning)
                    {
                        layer.Add(this);
                        adorning = true;
                    }
            }
        }

        /// <summary>
        /// Shared by the text box handlers. A focused box never shows the prompt, and an unfocused
        /// one shows it only when its text is empty or whitespace.
        /// </summary>
        private void UpdateAdornerOnTextBoxText(TextBox textBox)
        {
            var layer = AdornerLayer.GetAdornerLayer(AdornedElement);

            if (layer != null)
            {
                if (textBox.IsKeyboardFocused)
                {
                    if (adorning)
                    {
                        layer.Remove(this);
                        adorning = false;
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(textBox.Text))
                    {
                        if (!adorning)
                        {
                            layer.Add(this);
                            adorning = true;
                        }
                    }
                    else
                    {
                        if (adorning)
                        {
                            layer.Remove(this);
                            adorning = false;
                        }
                    }
                }
            }
        }
    }
}
