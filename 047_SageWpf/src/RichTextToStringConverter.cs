using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Forms;

namespace Sage.Wpf
{
  /// <summary>
  /// Given RTF, converts to a string. Only the first line/paragraph is shown. For example,
  /// if the RTF was "Hello\rworld", this converter would convert to "Hello". Otherwise the text
  /// has no formatting.
  /// 
  /// Note that this converter is only meant to convert text with rich-text formatting (RTF).
  /// </summary>
  public sealed class RichTextToStringConverter : IValueConverter
  {
    public static string ConvertTo(object value)
    {
      return ConvertTo(value, null);
    }

    /// <summary>
    /// A RichTextBox passed in is reused and its Rtf is overwritten. Otherwise a temporary box is
    /// created and disposed on every call.
    /// </summary>
    public static string ConvertTo(object value, RichTextBox richTextBox)
    {
      if (value == null)
      {
        return null;
      }

      string text = value.ToString();
      string converted;
      // Only text that starts with "{\rtf" is parsed. Any other text is used as it is.
      if (text.StartsWith(@"{\rtf", StringComparison.Ordinal))
      {
        if (richTextBox != null)
        {
          richTextBox.Rtf = text;
          converted = richTextBox.Text;
        }
        else
        {
          using (var converter = new RichTextBox())
          {
            converter.Rtf = text;
            converted = converter.Text;
          }
        }
      }
      else
      {
        converted = text;
      }

      var lineBreakFlag = false;
      // Leading and trailing line breaks are removed first, so a trailing newline alone does not
      // add "...".
      converted = converted.Trim(new[] { '\r', '\n' });

      if (converted.Contains("\r"))
      {
        converted = converted.Substring(0, converted.IndexOf('\r'));
        lineBreakFlag = true;
      }

      // This check runs on text already cut at the first \r. Example: "a\nb\rc" becomes "a\nb"
      // here and then "a...".
      if (converted.Contains("\n"))
      {
        converted = converted.Substring(0, converted.IndexOf('\n'));
        lineBreakFlag = true;
      }

      if (lineBreakFlag)
      {
        converted += "...";
      }

      return converted;
    }

    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return ConvertTo(value, null);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }

    #endregion
  }
}
