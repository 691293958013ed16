using System;
using System.Collections.Generic;
using System.IO;
using Sage.Configuration;
using DorriVia.IO;
using DorriVia.Messaging;

namespace DorriVia.WinForms
{
	/// <summary> Class containing helper commands methods that support <see cref="EstFileDialogs"/>. </summary>
	internal static class EstFileDialogHelper
	{
		/// <summary> The extension description map, avoid registry lookup. </summary>
		private static readonly Dictionary<string, string> ExtensionMap = new Dictionary<string, string>();

		/// <summary> Query if 'options' has the specified option.</summary>
		/// <param name="options">		 The options. </param>
		/// <param name="optionToCheck"> The option to check. </param>
		/// <returns> True if the specified option is set, false if it is not. </returns>
		public static bool IsOptionSet(int options, OpenFileNameOptions optionToCheck)
		{
			// All bits of optionToCheck must be set, so a combined flag only matches when every
			// part is present.
			return (options & (int)optionToCheck) == (int)optionToCheck;
		}

		/// <summary> Gets the file filter for the given type. </summary>
		/// <param name="filterValue"> The filter value. </param>
		/// <returns> The file filter. </returns>
		public static string GetFileFilter(DefaultFileFilters filterValue)
		{
			string filterString = null;

			// Values not handled here, including None, return null; MakeDefaultFileFilter then
			// appends nothing for them.
			switch (filterValue)
			{
				case DefaultFileFilters.None:
					break;
				case DefaultFileFilters.AllFiles:
					filterString = FilterStrings.AllFiles;
					break;
				case DefaultFileFilters.Text:
					filterString = FilterStrings.TextFilter;
					break;
				case DefaultFileFilters.Rtf:
					filterString = FilterStrings.RTFFilter;
					break;
				case DefaultFileFilters.AllImages:
					filterString = FilterStrings.AllImagesFilter;
					break;
				case DefaultFileFilters.MicrosoftProject:
					filterString = FilterStrings.MicrosoftProjectFilter;
					break;
				case DefaultFileFilters.Bmp:
					filterString = FilterStrings.BMPFilter;
					break;
				case DefaultFileFilters.MicrosoftAccessMdb:
					filterString = FilterStrings.MicrosoftAccessDbFilter;
					break;
				case DefaultFileFilters.Pdf:
					filterString = FilterStrings.PDFFilter;
					break;
				case DefaultFileFilters.Xml:
					filterString = FilterStrings.XMLFilter;
					break;
				case DefaultFileFilters.Exe:
					filterString = FilterStrings.EXE;
					break;
			}

			return filterString;
		}

		/// <summary> Gets the file filter for the given type. </summary>
		/// <param name="filterValue"> The filter value. </param>
		/// <returns> The file filter. </returns>
		public static string GetFileFilter(EstFileFilters filterValue)
		{
			string filterString = null;

			// Any other value returns null.
			switch (filterValue)
			{
				case EstFileFilters.EstimatingReport:
					filterString = FilterStrings.PeWinReportFilter;
					break;

				case EstFileFilters.CommonAttachments:
					filterString = FilterStrings.CommonAttachmentsFilter;
					break;
			}

			return filterString;
		}

		/// <summary> Makes the default style file filter for windows, using the value passed in (e.g. "All Files|*.*|Data Files (*.dat)|*.dat"). </summary>
		/// <param name="filterValue"> The filter value. </param>
		/// <returns> The completed file filter string. </returns>
		public static string MakeDefaultFileFilter(int filterValue)
		{
			System.Text.StringBuilder filterBuilder = new System.Text.StringBuilder();
			foreach (int enumVal in Enum.GetValues(typeof(DefaultFileFilters)))
			{
				// Bitwise compare.
				string filter = GetFileFilter((DefaultFileFilters)enumVal);
				if ((enumVal & filterValue) > 0 && !string.IsNullOrEmpty(filter))
				{
					if (filterBuilder.Length > 0)
					{
						filterBuilder.Append("|");
					}

					// A value with no filter string is skipped, so no empty segments are added.
					filterBuilder.Append(filter);
				}
			}

			return filterBuilder.ToString();
		}

		/// <summary> Normalize a file filter by removing quotes. </summary>
		/// <param name="filter"> Full file filter string. </param>
		/// <returns> Normalized filter. </returns>
		public static string NormalizeFilter(string filter)
		{
			if (!string.IsNullOrEmpty(filter))
			{
				// Trim quotes.
				if (filter.StartsWith("\"", StringComparison.OrdinalIgnoreCase))
				{
					// Only one leading quote and one trailing quote are removed; pipes are trimmed
					// before the final quote check, so '"a|b|"' becomes 'a|b'.
					filter = filter.Substring(1);
				}

				// Trim PIPES (if needed).
				while (filter.EndsWith("|", StringComparison.OrdinalIgnoreCase))
				{
					filter = filter.Substring(0, filter.Length - 1);
				}

				// Trim quotes.
				if (filter.EndsWith("\"", StringComparison.OrdinalIgnoreCase))
				{
					filter = filter.Substring(0, filter.Length - 1);
				}
			}

			return filter;
		}

		/// <summary> Checks the paths to see if the user selected a valid file type for the given filter.</summary>
		/// <param name="openFileDlg"> The open file dialog. </param>
		/// <param name="options">		Options for controlling the operation. </param>
		/// <returns> True if the filter was appeased, false if it was not. </returns>
		public static bool PerformFilterCheck(EstOpenFileDialog openFileDlg, PathCheckOptions options)
		{
			if (openFileDlg == null)
			{
				return false;
			}

			if (openFileDlg.MultipleFileSelect)
			{
				foreach (string filename in openFileDlg.FileNames)
				{
					// A single failing file fails the whole multi-selection; with Notify set, only
					// the first failure is reported.
					if (!PerformFilterCheck(openFileDlg.Filter, filename, options))
					{
						return false;
					}
				}

				return true;
			}

			return PerformFilterCheck(openFileDlg.Filter, openFileDlg.FileNameOnly, options);
		}

		/// <summary> Checks the filename to see if the current file type is valid for the given filter.</summary>
		/// <param name="saveFileDlg"> The save file dialog. </param>
		/// <param name="options">		Options for controlling the operation. </param>
		/// <returns> True if the filter was appeased, false if it was not. </returns>
		public static bool PerformFilterCheck(EstSaveFileDialog saveFileDlg, PathCheckOptions options)
		{
			// Save dialogs check FileName, which may include a directory; the helper strips it
			// down to the leaf.
			return saveFileDlg != null && PerformFilterCheck(saveFileDlg.Filter, saveFileDlg.FileName, options);
		}

		/// <summary> Checks the file against the filter.</summary>
		/// <param name="filter">   The filter value. </param>
		/// <param name="filename"> Filename of the file. </param>
		/// <param name="options">	Options for controlling the operation. </param>
		/// <returns> True if the filter was appeased, false if it was not. </returns>
		public static bool PerformFilterCheck(string filter, string filename, PathCheckOptions options)
		{
			if (string.IsNullOrEmpty(filter))
			{
				// No filter to check against.
				return true;
			}

			var validExtensions = CreateValidExtensionList(filter);
			// Filters whose patterns have no extensions let any name through.
			if (validExtensions.Count == 0)
			{
				// Could not find extensions,let it pass.
				return true;
			}

			// Get file name.
			filename = Path.GetFileName(filename);

			// Get file extension.
			string fileExtension = Path.GetExtension(filename);

			// Check all the possible extensions.
			foreach (string extension in validExtensions)
			{
				// ".*" comes from "*.*" patterns and accepts every file, including names with no
				// extension.
				if (string.Compare(extension, fileExtension, true, System.Globalization.CultureInfo.CurrentCulture) == 0 ||
					string.Compare(extension, ".*", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					// Found a matching extension or all files.
					return true;
				}
			}

			// Not a valid extension for the filter.
			if (options.GetFlagValue(PathCheckFlags.Notify))
			{
				// Show the notification task dialog.
				FileSystemTaskDialog.ShowInvalidFileExtension(filename, filter, options);
			}

			return false;
		}

		/// <summary> Gets the valid extension list in a string representation (One per line). </summary>
		/// <param name="filter">Filter being used. </param>
		/// <returns> The valid extension string. </returns>
		public static string CreateValidExtensionString(string filter)
		{
			return CreateValidExtensionString(CreateValidExtensionList(filter));
		}

		/// <summary> Gets the valid extension list in a string representation (One per line). </summary>
		/// <param name="extensionList">     List of extensions. </param>
		/// <returns> The valid extension string. </returns>
		public static string CreateValidExtensionString(List<string> extensionList)
		{
			System.Text.StringBuilder validExtensions = new System.Text.StringBuilder();

			foreach (string extension in extensionList)
			{
				string description;

				// Look for well known extensions.
				if (string.Compare(extension, "bos.dat", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					description = FilterStrings.Desc_BoWinDb;
				}
				else if (string.Compare(extension, ".dat", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					description = FilterStrings.Desc_PeWinDb;
				}
				else if (string.Compare(extension, ".bow", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					description = FilterStrings.Desc_BoWinWorkfile;
				}
				else if (string.Compare(extension, ".opt", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					description = FilterStrings.Desc_PeWinOptionsDb;
				}
				else if (string.Compare(extension, ".bop", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					description = FilterStrings.Desc_BoWinOptionsDb;
				}
				else if (string.Compare(extension, ".pee", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					description = FilterStrings.Desc_PeWinEstimate;
				}
				else if (string.Compare(extension, ".pwt", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					description = FilterStrings.Desc_PeWinAuditDb;
				}
				else if (string.Compare(extension, ".mim", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					description = FilterStrings.Desc_MiWinDb;
				}
				else
				{
					// Not a well known, look in cache or get the description from the registry.
					if (!ExtensionMap.TryGetValue(extension, out description))
					{
						description = GetExtensionDescription(extension);
						// The cache is static and unsynchronized, so this must stay on one thread;
						// Add throws on a duplicate key if two calls race.
						ExtensionMap.Add(extension, description);
					}
				}

				// Add the extension.
				if (string.IsNullOrEmpty(description))
				{
					validExtensions.AppendLine(extension);
				}
				else
				{
					validExtensions.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} - {1}", extension, description));
				}
			}

			return validExtensions.ToString();
		}

		/// <summary> Gets the valid extension list. </summary>
		/// <param name="filter"> The filter. </param>
		/// <returns> The valid extension list. </returns>
		public static List<string> CreateValidExtensionList(string filter)
		{
			var extensions = new List<string>();
			if (string.IsNullOrEmpty(filter))
			{
				return extensions;
			}

			var parts = filter.Split('|');
			if (parts.Length >= 1)
			{
				// Look at odd indicies for the extensions.
				for (var i = 1; i < parts.Length; i += 2)
				{
					// Split the extension first (multiple extensions for each part, ex: Text Files (*txt;*.csv|*.txt;*.csv).
					string[] multipleExtensions = parts[i].Split(';');
					foreach (string fullExtension in multipleExtensions)
					{
						// Path.GetExtension("*.txt") gives ".txt" and "*.*" gives ".*"; patterns
						// without a dot are skipped.
						string ext = Path.GetExtension(fullExtension.Trim());
						if (!string.IsNullOrEmpty(ext))
						{
							// Get the extension and trim if needed.
							ext = ext.ToLower(System.Globalization.CultureInfo.CurrentCulture);
							if (!extensions.Contains(ext))
							{
								// Add if needed event if equal to "*.*".
								extensions.Add(ext);
							}
						}
					}
				}
			}

			return extensions;
		}

		/// <summary> Gets a file extension description from the registry. </summary>
		/// <param name="extension"> The extension. </param>
		/// <returns> The file extension description (empty if not found). </returns>
		public static string GetExtensionDescription(string extension)
		{
			// Look in the registry for the file description.
			string desc = string.Empty;
			RegistryHelper helper = null;

			try
			{
				// The default value of HKEY_CLASSES_ROOT\.ext names the ProgID, and that key's
				// default value holds the description.
				helper = new RegistryHelper(Microsoft.Win32.RegistryHive.ClassesRoot, extension);
				string classValue = helper.GetKeyValue(string.Empty);

				// A ProgID equal to the extension would point back at the same key, so it is
				// skipped.
				if (!string.IsNullOrEmpty(classValue) && string.Compare(classValue, extension, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
				{
					// Set to the subkey.
					helper.SetSubKey(classValue, false);
					desc = helper.GetKeyValue(string.Empty);
				}

				return desc;
			}
			finally
			{
				// Runs even when the registry access throws; the exception itself still propagates
				// to the caller.
				helper?.Dispose();
			}
		}
	}
}
