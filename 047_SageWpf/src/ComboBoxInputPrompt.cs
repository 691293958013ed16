/*
 * Attached properties that let markup put a watermark prompt on an element, most usefully a
 * ComboBox, and set its text, font, foreground and background. Only PromptText has a change
 * callback. Setting it looks up the element's adorner layer and creates a ComboBoxPromptAdorner
 * the first time. It caches that adorner in a hidden attached property, then either adds it to the
 * layer or asks it to redraw. The adorner reads the other properties back when it renders, so a
 * font or colour change shows at its next redraw. While the element has no adorner layer nothing
 * is created.
 */
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Sage.Wpf
{
    /// <summary>
    /// An adorner-based watermark solution.
    /// Note the existance of <see cref="ComboBoxPromptAdorner"/>.
    /// </summary>
    internal class ComboBoxInputPrompt : DependencyObject
    {
        /// <summary>
        /// The prompt font properties default to normal stretch, weight and style. Each getter
        /// casts the stored value back, so values set on an element must be of the registered type.
        /// </summary>
        public static readonly DependencyProperty PromptFontStretchProperty =
            DependencyProperty.RegisterAttached("PromptFontStretch", typeof(FontStretch), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(FontStretches.Normal));

        public static FontStretch GetPromptFontStretch(DependencyObject obj)
        {
            return (FontStretch)obj.GetValue(PromptFontStretchProperty);
        }

        public static void SetPromptFontStretch(DependencyObject obj, FontStretch value)
        {
            obj.SetValue(PromptFontStretchProperty, value);
        }

        public static readonly DependencyProperty PromptFontWeightProperty =
            DependencyProperty.RegisterAttached("PromptFontWeight", typeof(FontWeight), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(FontWeights.Normal));

        public static FontWeight GetPromptFontWeight(DependencyObject obj)
        {
            return (FontWeight)obj.GetValue(PromptFontWeightProperty);
        }

        public static void SetPromptFontWeight(DependencyObject obj, FontWeight value)
        {
            obj.SetValue(PromptFontWeightProperty, value);
        }

        public static readonly DependencyProperty PromptFontStyleProperty =
            DependencyProperty.RegisterAttached("PromptFontStyle", typeof(FontStyle), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(FontStyles.Normal));

        public static FontStyle GetPromptFontStyle(DependencyObject obj)
        {
            return (FontStyle)obj.GetValue(PromptFontStyleProperty);
        }

        public static void SetPromptFontStyle(DependencyObject obj, FontStyle value)
        {
            obj.SetValue(PromptFontStyleProperty, value);
        }

        /// <summary>
        /// The default family is created once at registration and shared by every element that does
        /// not set its own.
        /// </summary>
        public static readonly DependencyProperty PromptFontFamilyProperty =
            DependencyProperty.RegisterAttached("PromptFontFamily", typeof(FontFamily), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(new FontFamily("Arial")));

        public static FontFamily GetPromptFontFamily(DependencyObject obj)
        {
            return (FontFamily)obj.GetValue(PromptFontFamilyProperty);
        }

        public static void SetPromptFontFamily(DependencyObject obj, FontFamily value)
        {
            obj.SetValue(PromptFontFamilyProperty, value);
        }

        /// <summary>
        /// The default is written as 12.0 because the registered type is double and WPF requires
        /// the default value to match that type exactly; an int literal would fail at registration.
        /// </summary>
        public static readonly DependencyProperty PromptFontSizeProperty =
            DependencyProperty.RegisterAttached("PromptFontSize", typeof(double), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(12.0));

        public static double GetPromptFontSize(DependencyObject obj)
        {
            return (double)obj.GetValue(PromptFontSizeProperty);
        }

        public static void SetPromptFontSize(DependencyObject obj, double value)
        {
            obj.SetValue(PromptFontSizeProperty, value);
        }

        /// <summary>
        /// Foreground brush for the prompt text; the adorner passes it straight into FormattedText.
        /// </summary>
        public static readonly DependencyProperty PromptColorProperty =
            DependencyProperty.RegisterAttached("PromptColor", typeof(Brush), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(Brushes.DimGray));

        public static Brush GetPromptColor(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PromptColorProperty);
        }

        public static void SetPromptColor(DependencyObject obj, Brush value)
        {
            obj.SetValue(PromptColorProperty, value);
        }

        /// <summary>
        /// Brush for the rectangle the adorner paints over the whole element before the text; the
        /// transparent default leaves the control visible underneath.
        /// </summary>
        public static readonly DependencyProperty PromptBackColorProperty =
            DependencyProperty.RegisterAttached("PromptBackColor", typeof(Brush), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(Brushes.Transparent));

        public static Brush GetPromptBackColor(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PromptBackColorProperty);
        }

        public static void SetPromptBackColor(DependencyObject obj, Brush value)
        {
            obj.SetValue(PromptBackColorProperty, value);
        }

        /// <summary>
        /// Registered with PromptTextChanged, which makes this the one property whose change
        /// creates or refreshes the adorner; setting the same value again raises no callback.
        /// </summary>
        public static readonly DependencyProperty PromptTextProperty =
            DependencyProperty.RegisterAttached("PromptText", typeof(string), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(string.Empty, PromptTextChanged));

        public static string GetPromptText(DependencyObject obj)
        {
            return (string)obj.GetValue(PromptTextProperty);
        }

        public static void SetPromptText(DependencyObject obj, string value)
        {
            obj.SetValue(PromptTextProperty, value);
        }

        /// <summary>
        /// Internal cache holding the adorner made for an element, so later PromptText changes
        /// reuse it instead of stacking new adorners. Its registered name differs from the accessor
        /// names, which matters only to lookups by name.
        /// </summary>
        internal static readonly DependencyProperty PromptAdornerProperty =
            DependencyProperty.RegisterAttached("ComboBoxPromptAdorner", typeof(ComboBoxPromptAdorner), typeof(ComboBoxInputPrompt),
                new UIPropertyMetadata(null));

        internal static ComboBoxPromptAdorner GetPromptAdorner(DependencyObject obj)
        {
            return (ComboBoxPromptAdorner)obj.GetValue(PromptAdornerProperty);
        }

        internal static void SetPromptAdorner(DependencyObject obj, ComboBoxPromptAdorner value)
        {
            obj.SetValue(PromptAdornerProperty, value);
        }

        /// <summary>
        /// Only UIElements can be adorned, so a change on any other DependencyObject is ignored.
        /// </summary>
        private static void PromptTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UIElement element)
                AddPromptAdorner(element);
        }

        /// <summary>
        /// Gets the element's adorner, creating and caching it on first use, and makes sure it sits
        /// in the layer, redrawing it when it already does.
        /// </summary>
        private static void AddPromptAdorner(UIElement element)
        {
            // GetAdornerLayer returns null while no AdornerDecorator sits above the element in the
            // visual tree, for example before it is loaded; this call then shows nothing.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(element);

            if (layer != null)
            {
                var adorner = GetPromptAdorner(element);

                if (adorner == null)
                {
                    adorner = new ComboBoxPromptAdorner(element);
                    SetPromptAdorner(element, adorner);
                }

                // GetAdorners returns null when the element has no adorners at all, so that case
                // is handled apart from the Contains check.
                var adorners = layer.GetAdorners(element);

                if (adorners == null)
                {
                    layer.Add(adorner);
                    // Keeps the adorner's own flag in step with the layer, so its event handlers
                    // do not add it a second time.
                    adorner.Adorning = true;
                }
                else
                {
                    if (!adorners.Contains(adorner))
                    {
                        layer.Add(adorner);
                        adorner.Adorning = true;
                    }
                    else
                    {
                        // Already attached: the text or styling may have changed, so a redraw is
                        // all that is needed.
                        adorner.InvalidateVisual();
                    }
                }
            }
        }
    }
}
