using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace Sage.Wpf
{
    /// <summary>
    /// Builds pack URIs for images embedded in assemblies and loads them as frozen BitmapImages.
    /// </summary>
    public static class ResourceUtilities
    {
        /// <summary>
        /// Makes the Uri that can be used to load a resource at the given assembly and base path.
        /// </summary>
        /// <param name="assemblyName">The part name of the requested assembly (e.g., Sage.Wpf.Framework.Telerik.Library).</param>
        /// <param name="baseResourcePath">The base resource path in the assembly (e.g., Sage.Wpf.Framework.Telerik.Library/Content/Images).</param>
        /// <param name="resourceName">The name of the requested resource (e.g., Logo.png)</param>
        /// <returns>The formatted resource URI.</returns>
        public static Uri MakeResourceUri(string assemblyName, string baseResourcePath, string resourceName)
        {
            return new Uri(
                string.Format(
                    CultureInfo.CurrentCulture
                    , "pack://application:,,,/{0};component/{1}/{2}"
                    , assemblyName
                    , baseResourcePath
                    , resourceName));
        }

        /// <summary>
        /// Gets a resource of the specified type from this application or a referenced (and loaded) assembly.
        /// </summary>
        /// <param name="assemblyName">The part name of the requested assembly (e.g., Sage.Wpf.Framework.Telerik.Library).</param>
        /// <param name="baseResourcePath">The base resource path in the assembly (e.g., Sage.Wpf.Framework.Telerik.Library/Content/Images).</param>
        /// <param name="resourceName">The name of the requested resource (e.g., Logo.png)</param>
        /// <returns>A <see cref="BitmapImage"/> built from the resource at <paramref name="assemblyName"/>, <paramref name="baseResourcePath"/>, and <paramref name="resourceName"/>, null if the resource is not found.</returns>
        public static BitmapImage TryGetResourceImage(string assemblyName, string baseResourcePath, string resourceName)
        {
            // Unlike GetResourceImage, the parts are not checked for null or empty here; they are
            // formatted into the URI as they stand.
            return TryGetResourceImage(MakeResourceUri(assemblyName, baseResourcePath, resourceName));
        }

        /// <summary>
        /// Gets a resource of the specified type from this application or a referenced (and loaded) assembly.
        /// </summary>
        /// <param name="assemblyName">The part name of the requested assembly (e.g., Sage.Wpf.Framework.Telerik.Library).</param>
        /// <param name="baseResourcePath">The base resource path in the assembly (e.g., Sage.Wpf.Framework.Telerik.Library/Content/Images).</param>
        /// <param name="resourceName">The name of the requested resource (e.g., Logo.png)</param>
        /// <returns>A <see cref="BitmapImage"/> built from the resource at <paramref name="assemblyName"/>,<paramref name="baseResourcePath"/>, and <paramref name="resourceName"/>.</returns>
        /// <exception cref="ArgumentNullException">When either <paramref name="assemblyName"/>, <paramref name="baseResourcePath"/>, or <paramref name="resourceName"/> value is null or an empty string.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Microsoft Bug https://connect.microsoft.com/VisualStudio/feedback/details/711425/ca1062-false-positive-in-null-checking")]
        public static BitmapImage GetResourceImage(string assemblyName, string baseResourcePath, string resourceName)
        {
            // Empty strings are rejected with ArgumentNullException as well as nulls, since an
            // empty part would leave a doubled or trailing slash in the URI.
            if (string.IsNullOrEmpty(assemblyName))
                throw new ArgumentNullException("assemblyName");
            if (string.IsNullOrEmpty(baseResourcePath))
                throw new ArgumentNullException("baseResourcePath");
            if (string.IsNullOrEmpty(resourceName))
                throw new ArgumentNullException("resourceName");

            return GetResourceImage(MakeResourceUri(assemblyName, baseResourcePath, resourceName));
        }

        /// <summary>
        /// Gets a resource of the specified type from this application or a referenced (and loaded) assembly.
        /// </summary>
        /// <param name="uri">The name of the requested resource.</param>
        /// <returns>A <see cref="BitmapImage"/> built from the resource at <paramref name="uri"/>, null if it is not found.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Intentionally catching all exceptions, returning null")]
        public static BitmapImage TryGetResourceImage(Uri uri)
        {
            // A null URI still throws; only failures while loading the image are turned into a
            // null result.
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            // Every exception from loading, such as a missing resource or unreadable image data,
            // gives null instead.
            try
            {
                return GetResourceImage(uri);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a resource of the specified type from this application or a referenced (and loaded) assembly.
        /// </summary>
        /// <param name="uri">The name of the requested resource.</param>
        /// <returns>A <see cref="BitmapImage"/> built from the resource at <paramref name="uri"/>.</returns>
        /// <exception cref="ArgumentNullException">When the <paramref name="uri"/> value is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Microsoft Bug https://connect.microsoft.com/VisualStudio/feedback/details/711425/ca1062-false-positive-in-null-checking")]
        public static BitmapImage GetResourceImage(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            // The BitmapImage constructor with a URI starts loading straight away, so a missing
            // resource throws here rather than later when the image is shown.
            var result = new BitmapImage(uri);
            // A frozen image is read-only and can be used from any thread and shared between
            // windows; callers cannot change it afterwards.
            result.Freeze();
            return result;
        }
    }
}
