/*
 * Attached boolean property that selects all of a TextBox's text each time it gets focus. Its
 * change callback adds the GotFocus handler when the value becomes true and removes it when it
 * becomes false.
 */
namespace Sage.Wpf.Behaviors; 

using System.Windows;
using System.Windows.Controls;

public static class TextBoxBehavior {
    public static readonly DependencyProperty AutoSelectTextProperty =
        DependencyProperty.RegisterAttached("AutoSelectText",
            typeof(bool), typeof(TextBoxBehavior), new PropertyMetadata(OnAutoSelectTextChanged));

    public static bool GetAutoSelectText(TextBox textBox) {
        // A null TextBox reads as false instead of throwing.
        return textBox != null && (bool)textBox.GetValue(AutoSelectTextProperty);
    }

    public static void SetAutoSelectText(TextBox textBox, bool value) {
        textBox?.SetValue(AutoSelectTextProperty, value);
    }

    private static void OnAutoSelectTextChanged(DependencyObject dependencyObject,
        DependencyPropertyChangedEventArgs e) {
        // Only FrameworkElements get the handler; for any other object the setting has no effect.
        FrameworkElement frameworkElement = dependencyObject as FrameworkElement;

        if (frameworkElement != null) {
            if ((bool)(e.NewValue)) {
                frameworkElement.GotFocus += OnGotFocus;
            }
            else {
                frameworkElement.GotFocus -= OnGotFocus;
            }
        }
    }

    private static void OnGotFocus(object sender, RoutedEventArgs e) {
        TextBox textBox = sender as TextBox;

        // A non-TextBox element that got the handler is skipped, because the cast gives null.
        textBox?.Select(0, textBox.Text.Length);
    }
}
