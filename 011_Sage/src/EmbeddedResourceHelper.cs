using System;
using System.IO;
using System.Reflection; // Assembly

namespace Sage
{
	/// <summary>
	/// Provides static utility helper methods for working with embedded resources.
	/// </summary>
	public static class EmbeddedResourceHelper
	{
		public static void CopySingleFile(Assembly assembly, string resourceName, string destinationPath)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}
			// An existing file is kept as is, whatever its content, so a stale copy is never
			// refreshed.
			if (File.Exists(destinationPath))
			{
				// Assume it's valid and do nothing.
				return;
			}
			Stream inputStream = assembly.GetManifestResourceStream(resourceName);
			// FileMode.Create truncates any file created between the check above and this line.
			using (FileStream outputStream = new FileStream(destinationPath, FileMode.Create))
			{
				inputStream.CopyTo(outputStream);
				inputStream.Close();
			}
		}
	}
}
