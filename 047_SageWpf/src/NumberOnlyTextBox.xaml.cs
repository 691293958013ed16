namespace Sage.Wpf
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  /// <summary>
  /// Interaction logic for NumberOnlyTextBox.xaml
  /// </summary>
  public sealed partial class NumberOnlyTextBox : TextBox
  {
    /// <summary>
    /// These culture symbols are read once, when the type is first used, and every instance shares
    /// them.
    /// </summary>
    private static readonly string PositiveSign = CultureInfo.CurrentCulture.NumberFormat.PositiveSign;
    private static readonly string NegativeSign = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
    private static readonly string DecimalPoint = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

    public NumberOnlyTextBox()
    {
      InitializeComponent();

      // Pasting does not raise PreviewTextInput, so pasted text is checked separately in OnPaste.
      AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(OnPaste));
    }

    /// <summary>
    /// Gets or sets a value indicating whether the control supports floating point or integer values.
    /// False -> only integer values such as '42' are valid
    /// True  -> decimal values such as '1.5', '3.14159' and '42' are valid
    /// </summary>
    public bool SupportsFloatingPoint { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the control supports signed or unsigned values.
    /// False -> a negative sign cannot be entered, '-42', '-3.14159' are invalid
    /// True  -> '-42', '-3.14159' are valid, provided the floating point support flag allows it
    /// </summary>
    public bool SupportsNegativeValues { get; set; }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
      var newTextString = e?.Text ?? string.Empty;
      // The check runs on the text as it would be after this input, because Text is not updated
      // yet.
      var fullTextString = GetFullTextPastedString(newTextString);

      if (newTextString == NegativeSign)
      {
        // the preview event is triggered per character typed but the Text property is not updated
        // until after the preview event is fired
        // prevent the user from typing a negative sign that pushes the string negative sign count to be > 1
        if (!SupportsNegativeValues || (fullTextString.Length > NegativeSign.Length &&
                                        fullTextString.IndexOf(NegativeSign, NegativeSign.Length, StringComparison.CurrentCulture) != -1))
        {
          e.Handled = true;
          base.OnPreviewTextInput(e);
          return;
        }
      }

      // just a negative sign is a valid input, we don't want it to look like it didn't do anything
      if (SupportsNegativeValues && fullTextString == NegativeSign)
      {
        base.OnPreviewTextInput(e);
        return;
      }

      // Only the leading sign and the decimal point are allowed, so group separators and exponents
      // such as "1,000" or "1e5" are rejected.
      if (SupportsFloatingPoint)
      {
        // allow just a decimal point to be typed
        if (fullTextString != DecimalPoint
            && fullTextString != NegativeSign + DecimalPoint
            && !DoubleTryParse(fullTextString, out _))
        {
          e.Handled = true;
        }
      }
      else if (!IntTryParse(fullTextString, out _))
      {
        e.Handled = true;
      }

      base.OnPreviewTextInput(e);
    }

    private static bool DoubleTryParse(string s, out double result)
    {
      // AllowLeadingSign would accept "+5", so a leading positive sign is rejected here.
      if (s.StartsWith(PositiveSign, StringComparison.CurrentCulture))
      {
        result = 0.0;
        return false;
      }
      return double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result);
    }

    private static bool IntTryParse(string s, out int result)
    {
      if (s.StartsWith(PositiveSign, StringComparison.CurrentCulture))
      {
        result = 0;
        return false;
      }
      return int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.CurrentCulture, out result);
    }

    private string GetFullTextPastedString(string pastedText)
    {
      // A selection is replaced by the input, for example "123" with "2" selected and "9" typed
      // gives "193". Otherwise the input goes in at the caret.
      if (SelectionStart >= 0 && SelectionLength > 0)
      {
        var prefix = Text.Substring(0, SelectionStart);
        var postfix = Text.Substring(SelectionStart + SelectionLength);

        return prefix + pastedText + postfix;
      }

      return Text.Substring(0, CaretIndex) + pastedText + Text.Substring(CaretIndex);
    }

    private void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
      // A paste with no Unicode text is not cancelled.
      if (e?.SourceDataObject?.GetDataPresent(DataFormats.UnicodeText, true) != true)
      {
        return;
      }

      var pastedString = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string ?? string.Empty;
      var fullTextString = GetFullTextPastedString(pastedString);

      if (SupportsFloatingPoint)
      {
        // A paste must make a complete number, so "-" and "." are refused here. The sign rule is
        // checked again because pasted text never reaches the typed-sign check.
        if (!DoubleTryParse(fullTextString, out var result) || (!SupportsNegativeValues && result < 0.0))
        {
          e.CancelCommand();
          e.Handled = true;
          return;
        }
      }
      else if (!IntTryParse(fullTextString, out var result) || (!SupportsNegativeValues && result < 0))
      {
        e.CancelCommand();
        e.Handled = true;
      }
    }

    private void NumberOnlyTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Space does not reach OnPreviewTextInput in a TextBox, so it is blocked here.
      if (e.Key == Key.Space)
      {
        e.Handled = true;
      }
    }

    private void NumberOnlyTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
      // partial input, such as '-', '.', '-.' should not persist if the user changes focus
      if (Text == NegativeSign || Text == DecimalPoint || Text == NegativeSign + DecimalPoint)
      {
        Text = string.Empty;
      }
    }
  }
}
