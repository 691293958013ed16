namespace renlaVio.Bridge.Presentation.Controls
{
    using DevExpress.Utils;

    using Application.ViewModels;

    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// The glyph helper class.
    /// </summary>
    public class GlyphHelper
    {
        #region Public Methods

        /// <summary>
        /// Gets the glyph.
        /// </summary>
        /// <param name="ItemPath">
        /// The item path.
        /// </param>
        /// <returns>
        /// The <see cref="ImageSource"/>.
        /// </returns>
        public static ImageSource GetGlyph(string ItemPath)
        {
           // The path is resolved as a resource of the assembly that holds ShellViewModel, so
           // images elsewhere need another helper.
           return new BitmapImage(AssemblyHelper.GetResourceUri(typeof(ShellViewModel).Assembly, ItemPath));
        }

        #endregion
    }
}
