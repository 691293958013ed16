/*
 * Exposes WPF system values and culture setup through IPresentationService, exported to MEF so
 * callers reach them through the interface.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Markup;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    [Export(typeof(IPresentationService))]
    public class PresentationService : IPresentationService
    {
        #region Properties

        public double VirtualScreenWidth
        {
            get
            {
                // Width in device-independent units of the rectangle spanning all monitors.
                return SystemParameters.VirtualScreenWidth;
            }
        }

        public double VirtualScreenHeight
        {
            get
            {
                return SystemParameters.VirtualScreenHeight;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Makes the default Language of every FrameworkElement the current culture's IETF tag, so
        /// bindings format numbers and dates for that culture. WPF allows this override only once
        /// per type, so it should run once at startup.
        /// </summary>
        public void InitializeCultures()
        {
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        #endregion
    }
}
