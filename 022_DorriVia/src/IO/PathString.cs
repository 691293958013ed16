using System.Diagnostics.CodeAnalysis;

namespace DorriVia.IO
{
	/// <summary>	Encapsulates a full file and/or directory path string. </summary>
	public sealed class PathString
	{
		/// <summary> The maximum allowed shortened path length ("x:\<..>\xxxx.xxx"). </summary>
		private const int MaxCharsShortenedPath = 20;

		/// <summary> Constructor. </summary>
		public PathString(string path)
		{
			// Throws ArgumentNullException on a null or empty path and rethrows any validation
			// failure, so a constructed instance always has a validated path.
			SetPath(path);
		}

		/// <summary> Copy constructor. </summary>
		public PathString(PathString value)
		{
			// Checked here rather than in SetPath because reading value.Path on a null reference
			// would throw NullReferenceException first.
			if (value == null)
			{
				throw new System.ArgumentNullException("value");
			}

			// The copy is validated again, so a source whose path was altered by Append or
			// ChangeFileExtension can be rejected here.
			SetPath(value.Path);
		}

		/// <summary> Default constructor. Initialized to no path. </summary>
		public PathString()
		{
		}

		/// <summary> Gets a date and time string in a file name friendly format. </summary>
		/// <value> A date and time string in a file name friendly format. </value>
		public static string DateTimeForFileName
		{
			get
			{
				// Hyphens replace ':' and '/' because both are invalid in file names; the pattern
				// is fixed, e.g. "03-07-2024 02-05 PM", though the AM/PM designator follows the
				// current culture.
				return System.DateTime.Now.ToString("MM-dd-yyyy hh-mm tt", System.Globalization.CultureInfo.CurrentCulture);
			}
		}

		/// <summary> Gets a string containing the invalid file characters. </summary>
		/// <value> The invalid file names. </value>
		public static string InvalidFileNameString
		{
			get
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Control characters are skipped so the result can be shown to the user, e.g. in a
				// message listing the characters that are not allowed.
				foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
				{
					if (!char.IsControl(invalidChar))
					{
						sb.Append(invalidChar);
					}
				}

				return sb.ToString();
			}
		}

		/// <summary> Gets a string containing the invalid path characters. </summary>
		/// <value> The invalid path names. </value>
		public static string InvalidPathString
		{
			get
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Same filter as InvalidFileNameString, applied to the smaller set of invalid path
				// characters.
				foreach (char invalidChar in System.IO.Path.GetInvalidPathChars())
				{
					if (!char.IsControl(invalidChar))
					{
						sb.Append(invalidChar);
					}
				}

				return sb.ToString();
			}
		}

		/// <summary> Gets the <see cref="PathString"/> as a string. </summary>
		/// <value> A string that represents the <see cref="PathString"/>. </value>
		public string Path { get; private set; }

		/// <summary> Implicit cast operator. Converts a string to a <see cref="PathString"/> instance. </summary>
		/// <returns> A <see cref="PathString"/>. </returns>		
		public static implicit operator PathString(string path)
		{
			// Throws for null or empty strings and for strings without a separator, so an implicit
			// cast can throw.
			return new PathString(path);
		}

		/// <summary> Equality operator. </summary>
		/// <returns> True if the values of its operands are equal, false if they are not equal. </returns>
		public static bool operator ==(PathString path1, PathString path2)
		{
			// If both are null, or both are same instance, return true.
			if (ReferenceEquals(path1, path2))
			{
				// Covers both operands being null; Equals would otherwise be called on a null
				// reference.
				return true;
			}

			// If one is null, but not both, return false.
			if ((object)path1 == null || (object)path2 == null)
			{
				return false;
			}

			// Comparison ignores case and follows the current culture; see Equals.
			return path1.Equals(path2);
		}

		/// <summary> Inequality operator. </summary>
		/// <returns> True if the values of its operands are not equal, false if they are equal. </returns>
		public static bool operator !=(PathString path1, PathString path2)
		{
			return !(path1 == path2);
		}

		/// <summary> Convert to short path string (does not include drive letter and/or server UNC, maximum of <see cref="MaxCharsShortenedPath"/> characters). </summary>
		/// <param name="path"> Full pathname of the file. </param>
		/// <returns> The converted path (empty if <paramref name="path"/> is not specified). </returns>
		public static string ConvertToShortPath(string path)
		{
			// With the default, the usable width after the 5 reserved characters is only 15.
			return ConvertToShortPath(path, MaxCharsShortenedPath);
		}

		/// <summary> Convert to short path string (does not include drive letter and/or server UNC). </summary>
		/// <param name="path">     Full pathname of the file. </param>
		/// <param name="maxChars"> Maximum characters the converted path can be. </param>
		/// <returns> The converted path (empty if <paramref name="path"/> is not specified). </returns>
		public static string ConvertToShortPath(string path, int maxChars)
		{
			if (string.IsNullOrEmpty(path))
			{
				return string.Empty;
			}

			// Allow 5 extra characters for pathname separators and ellipses ("...").
			maxChars -= 5;

			if (path.Length <= maxChars)
			{
				// Paths that already fit are returned unchanged, with drive or UNC prefix intact.
				return path;
			}

			string beginningOfPath;
			string endOfPath;
			if (HasFileName(path))
			{
				string fileName = GetFileName(path);
				// Keeps the leading part so prefix plus file name fill the budget; a file name
				// longer than maxChars takes nothing from the front.
				beginningOfPath = path.Substring(0, System.Math.Max(0, maxChars - fileName.Length));
				endOfPath = fileName;
			}
			else
			{
				// Without a file name, up to the last MaxCharsShortenedPath (20) characters are kept,
				// and whatever budget remains from the front; with the default of 20, nothing.
				beginningOfPath = path.Substring(0, System.Math.Max(0, maxChars - MaxCharsShortenedPath));
				endOfPath = path.Substring(System.Math.Max(0, path.Length - MaxCharsShortenedPath));
			}

			// Ensure that the path on the left side of the ellipses is in the form "x:\search\" and not
			//	"x:\search" or "x:"
			if (!beginningOfPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), System.StringComparison.OrdinalIgnoreCase))
			{
				// Ordinal comparison is enough here because only a single separator character is
				// tested.
				beginningOfPath += System.IO.Path.DirectorySeparatorChar;
			}

			// Ensure that the path on the right side of the ellipses starts with a directory separator ("\file.ext").
			if (!endOfPath.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString(), System.StringComparison.OrdinalIgnoreCase))
			{
				endOfPath = System.IO.Path.DirectorySeparatorChar + endOfPath;
			}

			// Example: "C:\Projects\Bids\2024\Final\estimate.est" with maxChars 30 keeps 25 - 12 =
			// 13 characters, giving "C:\Projects\B\...\estimate.est".
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}...{1}", beginningOfPath, endOfPath);
		}

		/// <summary> Check whether a given path contains any invalid characters. </summary>
		/// <param name="path"> A path to examine. It may be <see langword="null"/>. </param>
		/// <returns> True if the path contains invalid characters, false otherwise. </returns>
		public static bool HasInvalidCharacters(string path)
		{
			// Runs the path-character check first; the file-name check only looks at the leaf.
			return HasInvalidPathCharacters(path) || HasInvalidFileNameCharacters(path);
		}

		/// <summary> Check whether a given path contains any invalid characters. </summary>
		/// <param name="path"> A path to examine. It may be <see langword="null"/>. </param>
		/// <returns> True if the path contains invalid characters, false otherwise. </returns>
		public static bool HasInvalidPathCharacters(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				// No path or name, no invalid characters.
				return false;
			}

			// Get the absolute directory, so that paths that start with .\ or ..\ will return false.
			path = GetAbsoluteDirectory(path);
			// The helper may return empty for inputs it cannot resolve; those are treated as
			// having no invalid characters.
			if (string.IsNullOrEmpty(path))
			{
				return false;
			}

			return path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1;
		}

		/// <summary> Check whether a given path has invalid file name characters in the leaf file name. </summary>
		/// <param name="path"> A path to examine. It may be <see langword="null"/>. </param>
		/// <returns> True if the path contains invalid characters, false otherwise. </returns>
		public static bool HasInvalidFileNameCharacters(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				// No path or file name, no invalid characters.
				return false;
			}

			// Only the leaf is checked, because separators in the directory part are themselves
			// invalid file-name characters.
			string fileName = GetFileName(path);
			if (string.IsNullOrEmpty(fileName))
			{
				// No file name, use the entire path (e.g. C:\Temp works, but C:\Temp\ does not get a valid file name).
				fileName = path;
			}

			// When falling back to the whole path, separators and ':' count as invalid, so
			// "C:\Temp\" reports true.
			return CheckInvalidFileNameChars(fileName);
		}

		/// <summary> Check whether a given string contains any file name invalid characters. </summary>
		/// <param name="fileName"> A string to examine. It may be <see langword="null"/>. </param>
		/// <returns> True if the string contains file name invalid characters, false otherwise. </returns>
		public static bool CheckInvalidFileNameChars(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				// A <see langword="null"/> string does not contain any file name invalid characters.
				return false;
			}

			// Null and empty both return false, so callers need not pre-check.
			return fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1;
		}

		/// <summary> Replace any file name invalid characters in a path. </summary>
		/// <param name="fileName"> A <see langword="string"/> value containing the path name. </param>
		/// <returns> The replaced file name path. </returns>
		public static string ReplaceInvalidFileNameChars(string fileName)
		{
			// Each invalid character is replaced one for one with "_", so the length never
			// changes.
			return ReplaceInvalidFileNameChars(fileName, "_");
		}

		/// <summary> Replace any file name invalid characters in a path with a provided value. </summary>
		/// <param name="fileName">		A <see langword="string"/> value containing the path name. </param>
		/// <param name="replacement">	A <see langword="string"/> value to replace invalid characters with. </param>
		/// <returns> The replaced file name path. </returns>
		public static string ReplaceInvalidFileNameChars(string fileName, string replacement)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return string.Empty;
			}

			foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
			{
				// A null replacement removes the characters, since string.Replace treats null as
				// empty.
				fileName = fileName.Replace(invalidChar.ToString(System.Globalization.CultureInfo.CurrentCulture), replacement);
			}

			return fileName;
		}

		/// <summary> Validate the file name. </summary>
		/// <param name="path"> Full pathname of the file. </param>
		/// <returns> True if the path has a leaf file name, false if it does not. </returns>
		public static bool ValidateFileName(string path)
		{
			// Check for invalid characters (leaf file name only).
			if (HasInvalidFileNameCharacters(path))
			{
				// Runs before the empty check because HasInvalidFileNameCharacters already returns
				// false for null or empty.
				return false;
			}

			// Get the file name.
			if (string.IsNullOrEmpty(path))
			{
				return false;
			}

			string fileName = GetFileName(path);

			if (string.IsNullOrEmpty(fileName))
			{
				return false;
			}

			// Remove any directory separators from the file name.
			fileName = fileName.Replace(System.IO.Path.DirectorySeparatorChar.ToString(), string.Empty);
			// Both separator forms are removed so a leaf made only of separators counts as no file
			// name.
			fileName = fileName.Replace(System.IO.Path.AltDirectorySeparatorChar.ToString(), string.Empty);

			return !string.IsNullOrEmpty(fileName);
		}

		/// <summary> Query if 'path' is a valid file or directory. </summary>
		/// <param name="path"> A path to examine. It may be <see langword="null"/>. </param>
		/// <returns> True if the path exists, false if the path does not exist.</returns>
		public static bool Exists(string path)
		{
			// Both checks require the path to exist, so extension guessing is never used here.
			return IsFile(path, true) || IsDirectory(path, true);
		}

		/// <summary> Query whether the given path corresponds to an existing file. </summary>
		/// <param name="path">		A path to examine. It may be <see langword="null"/>. </param>
		/// <param name="mustExist"> A flag, when set causes check for the actual existence of the file. </param>
		/// <returns> True if the path corresponds to a file, false otherwise. </returns>
		public static bool IsFile(string path, bool mustExist)
		{
			if (string.IsNullOrEmpty(path))
			{
				// Not a file.
				return false;
			}

			// File.Exists returns false for directories, so an existing folder named with a dot
			// still falls through to the extension test.
			if (System.IO.File.Exists(path))
			{
				// The file exists.
				return true;
			}

			// Specify mustExist to return true only if the file actually exists, 
			//	without specifying mustExist, check to see if the path has an extension.
			return !mustExist && HasFileExtension(path);
		}

		/// <summary> Query whether the given path corresponds to an existing folder. </summary>
		/// <param name="path">		A path to examine. It may be <see langword="null"/>. </param>
		/// <param name="mustExist"> A flag, when set causes check for the actual existence of the folder. </param>
		/// <returns> True if the path corresponds to a folder, false otherwise. </returns>
		public static bool IsDirectory(string path, bool mustExist)
		{
			if (string.IsNullOrEmpty(path))
			{
				// Not a directory.
				return false;
			}

			if (System.IO.Directory.Exists(path))
			{
				// The folder exists.
				return true;
			}

			if (mustExist)
			{
				return false;
			}

			// Without mustExist the decision is only syntactic: no extension means directory, so
			// "C:\Temp\a.b" is treated as a file even if it is a folder.
			return !HasFileExtension(path);
		}

		/// <summary> Determines whether the given path contains a path separator ('\' or '/').
		/// Paths with a leading and/or trailing separator return <see langword="true"/>.</summary>
		/// <param name="path"> A path to examine. It may be <see langword="null"/>. </param>
		/// <returns> True if it contains a path separator, false if the value does not contain a path separator. </returns>
		public static bool ContainsPathSeparator(string path)
		{
			if (path == null)
			{
				return false;
			}

			// Routing through ReverseFindPathSeparator means a ':' anywhere except index 1 does
			// not count, so "a:b" has no separator.
			return ReverseFindPathSeparator(path) != -1;
		}

		/// <summary> Query for a valid full file name (root and leaf). </summary>
		/// <returns> True if the path is a valid file path, false if the path is not a valid file path. </returns>
		public static bool HasFileName(string path)
		{
			return !string.IsNullOrEmpty(GetFileName(path));
		}

		/// <summary> Converts a relative path string into an absolute path string. </summary>
		/// <param name="path"> Relative path to be converted to an absolute path. </param>
		/// <returns> The absolute path (empty if <paramref name="path"/> is not specified, <paramref name="path"/> if it seems valid).</returns>
		public static string GetAbsoluteDirectory(string path)
		{
			return Sage.IO.PathUtils.GetAbsoluteDirectoryName(path);
		}

		/// <summary> Get the drive letter part of the path (x:\). </summary>
		/// <param name="path"> A path to examine. It may be <see langword="null"/>. </param>
		/// <returns> The drive letter part of the path. </returns>
		public static string GetDriveLetter(string path)
		{
			// Only "x:" style roots match; UNC paths and relative paths return empty. The letter
			// comes back without ':' or '\'.
			if (!string.IsNullOrEmpty(path) && path.Length > 1 && path[1] == System.IO.Path.VolumeSeparatorChar)
			{
				return path[0].ToString();
			}

			return string.Empty;
		}

		/// <summary> Query if 'path' has a file extension (.xxx). </summary>
		/// <param name="path"> A path to examine. It may be <see langword="null"/>. </param>
		/// <returns> True if the path has a file extension, false if not. </returns>
		public static bool HasFileExtension(string path)
		{
			try
			{
				// Path.HasExtension can throw on invalid characters in .NET Framework; any
				// catchable exception becomes false.
				return System.IO.Path.HasExtension(path);
			}
			catch (System.Exception ex) when (Sage.ExceptionHelper.IsCatchableExceptionType(ex))
			{
				return false;
			}
		}

		/// <summary> Gets file extension. </summary>
		/// <param name="path"> A path to examine. It may be <see langword="null"/>. </param>
		/// <returns> The file extension (.xxx - includes leading '.', empty if no extension). </returns>
		public static string GetFileExtension(string path)
		{
			try
			{
				// Returns null for a null path, and empty only when an exception is caught.
				return System.IO.Path.GetExtension(path);
			}
			catch (System.Exception ex) when (Sage.ExceptionHelper.IsCatchableExceptionType(ex))
			{
				return string.Empty;
			}
		}

		/// <summary> Add a trailing back slash to the path. </summary>
		/// <param name="path"> The path. </param>
		/// <returns> A normalized path with a trailing back slash. </returns>
		public static string AddTrailingSeparator(string path)
		{
			// Check for null/empty strings.
			if (string.IsNullOrEmpty(path))
			{
				return string.Empty;
			}

			// The trailing separator is added before normalizing, so the result is still
			// normalized.
			Sage.IO.PathUtils.AddTrailingSeparator(ref path);
			path = Sage.IO.PathUtils.Normalize(path);
			return path;
		}

		/// <summary> Strip the trailing back slash from the path. </summary>
		/// <param name="path"> The path. </param>
		/// <returns> A normalized path without a trailing back slash. </returns>
		public static string StripTrailingSeparator(string path)
		{
			// Check for null/empty strings.
			if (string.IsNullOrEmpty(path))
			{
				return string.Empty;
			}

			// The trailing slash is removed before normalizing, so the result is still normalized.
			path = Sage.IO.PathUtils.Normalize(Sage.IO.PathUtils.StripTrailingSlash(path));
			return path;
		}

		/// <summary> Set the path only if it does not throw an exception. </summary>
		/// <param name="path"> A <see langword="string"/> value containing the path. </param>
		public void SetPath(string path)
		{
			// Check for null/empty strings.
			if (string.IsNullOrEmpty(path))
			{
				// Null and empty both raise ArgumentNullException with the localized message.
				throw new System.ArgumentNullException(nameof(path), Strings.NullPath);
			}

			// This will throw any exceptions required.
			ValidatePath(path);

			// Store the path.
			Path = Sage.IO.PathUtils.StripTrailingSlash(path);
		}

		/// <summary> Sets a path. </summary>
		/// <param name="path"> A <see langword="string"/> value containing the path. </param>
		/// <returns> True if it succeeds, false if it fails. </returns>
		public bool TrySetPath(string path)
		{
			try
			{
				// Only exceptions the helper calls catchable are turned into false; any others
				// still propagate.
				SetPath(path);

				return true;
			}
			catch (System.Exception ex) when (Sage.ExceptionHelper.IsCatchableExceptionType(ex))
			{
				return false;
			}
		}

		/// <summary> Determines if the path string contains the specific value. </summary>
		/// <param name="value"> The value. </param>
		/// <returns> True if it contains, false otherwise. </returns>
		public bool Contains(string value)
		{
			// The discard ignores the index; the comparison stays ordinal and ignores case.
			return Contains(value, out _);
		}

		/// <summary> Determines if the path string contains the specific value (including the index where the string occurs). </summary>
		/// <param name="value"> The value. </param>
		/// <param name="index"> Found index if <paramref name="value"/> is found, else -1. </param>
		/// <returns> True if it contains, false otherwise. </returns>
		public bool Contains(string value, out int index)
		{
			// Throws NullReferenceException on an instance built with the default constructor,
			// where Path is null.
			index = Path.IndexOf(value, System.StringComparison.OrdinalIgnoreCase);

			return index != -1;
		}

		/// <summary> Query if this instance already exists. </summary>
		/// <returns> True if the path exists, false if the path does not exist. </returns>
		public bool Exists()
		{
			// Uses the static overload, which requires the path to exist on disk.
			return Exists(Path);
		}

		/// <summary> Query if this instance is file. </summary>
		/// <returns> True if the path corresponds to a file, false otherwise. </returns>
		public bool IsFile()
		{
			return IsFile(Path, true);
		}

		/// <summary> Query if this instance is file. </summary>
		/// <param name="mustExist"> A flag, when set causes check for the actual existence of the file. </param>
		/// <returns> True if it is a file path, false if it is a not folder path. </returns>
		public bool IsFile(bool mustExist)
		{
			return IsFile(Path, mustExist);
		}

		/// <summary> Query if this instance is directory. </summary>
		/// <returns> True if the path corresponds to a folder, false otherwise. </returns>
		public bool IsDirectory()
		{
			return IsDirectory(Path, true);
		}

		/// <summary>
		/// Determines whether the given <see cref="PathString"/> contains a path separator ('\' or '/').
		/// Paths with a leading and/or trailing separator return <see langword="true"/>.
		/// </summary>
		/// <returns> True if it contains a path separator, false if it does not contain a path separator. </returns>
		public bool ContainsPathSeparator()
		{
			return ContainsPathSeparator(Path);
		}

		/// <summary> Query for a valid full file name (root and leaf). </summary>
		/// <returns> True if the path is a valid file path, false if the path is not a valid file path. </returns>
		public bool HasFileName()
		{
			return HasFileName(Path);
		}

		/// <summary> Gets the file name. </summary>
		/// <returns> The file name (empty if no file name). </returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Performance profiling")]
		public string GetFileName()
		{
			return GetFileName(Path);
		}

		/// <summary> Gets the folder name. </summary>
		/// <returns> The folder name (root folder if path is a root folder). </returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Performance profiling")]
		public string GetFolderName()
		{
			return GetFolderName(Path);
		}

		/// <summary> Gets the directory. </summary>
		/// <returns> The directory (empty if no file name). </returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Performance profiling")]
		public string GetDirectory()
		{
			return GetDirectory(Path);
		}

		/// <summary> Gets the absolute directory. </summary>
		/// <returns> The absolute directory. </returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Performance profiling")]
		public string GetAbsoluteDirectory()
		{
			return GetAbsoluteDirectory(Path);
		}

		/// <summary> Query if the path is empty. </summary>
		/// <returns> True if the path is empty, false if it is not. </returns>
		public bool IsEmpty()
		{
			return string.IsNullOrEmpty(Path);
		}

		/// <summary> Get the drive letter part of the path (x:\). </summary>
		/// <returns> The drive letter part of the path. </returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Performance profiling")]
		public string GetDriveLetter()
		{
			return GetDriveLetter(Path);
		}

		/// <summary> Query if 'path' has a file extension (.xxx). </summary>
		/// <returns> True if the path has a file extension, false if not. </returns>
		public bool HasFileExtension()
		{
			return HasFileExtension(Path);
		}

		/// <summary> Gets file extension. </summary>
		/// <returns> The file extension (.xxx - includes leading '.', empty if no extension). </returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Performance profiling")]
		public string GetFileExtension()
		{
			return GetFileExtension(Path);
		}

		/// <summary> Kill the file name from the path. </summary>
		public void KillFileName()
		{
			string fileName = GetFileName();
			if (!string.IsNullOrEmpty(fileName))
			{
				// Cuts the leaf off the stored string. Example: "C:\Temp\a.txt" minus "a.txt"
				// gives "C:\Temp\", which is then stripped to "C:\Temp".
				string separatedPath = Path.Substring(0, Path.Length - fileName.Length);
				separatedPath = Sage.IO.PathUtils.StripTrailingSlash(separatedPath);
				Path = Sage.IO.PathUtils.Normalize(separatedPath);
			}
		}

		/// <summary> Query if this instance is root. </summary>
		/// <returns> True if it is root, false if it is not root path. </returns>
		public bool IsRoot()
		{
			return !string.IsNullOrEmpty(Path) && Sage.IO.PathUtils.IsRoot(Path);
		}

		/// <summary> Add a trailing back slash to this instance's path. </summary>
		public void AddTrailingSeparator()
		{
			Path = AddTrailingSeparator(Path);
		}

		/// <summary> Strip the trailing back slash to this instance's path. </summary>
		public void StripTrailingSeparator()
		{
			Path = StripTrailingSeparator(Path);
		}

		/// <summary> Appends a path. </summary>
		/// <param name="path"> A <see langword="string"/> value containing the new path to append. </param>
		public void Append(string path)
		{
			if (!string.IsNullOrEmpty(path))
			{
				// Bypasses SetPath validation; an absolute path argument replaces Path entirely,
				// because that is how Path.Combine behaves.
				Path = System.IO.Path.Combine(Path, path);
			}
		}

		/// <summary> Modify the file extension. </summary>
		/// <param name="extension"> The new extension. </param>
		public void ChangeFileExtension(string extension)
		{
			if (!string.IsNullOrEmpty(extension))
			{
				// Also bypasses validation; with a null Path, ChangeExtension returns null.
				Path = System.IO.Path.ChangeExtension(Path, extension);
			}
		}

		/// <summary> Equality. </summary>
		/// <param name="obj"> The object. </param>
		/// <returns> True if it succeeds, false if it fails. </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "We want to return false.")]
		public override bool Equals(object obj)
		{
			if (!(obj is PathString other))
			{
				// Not comparable, so not equal.
				return false;
			}

			// Culture-sensitive comparison that ignores case; GetHashCode must use the same
			// comparer so equal paths hash alike.
			return string.Compare(Path, other.Path, true, System.Globalization.CultureInfo.CurrentCulture) == 0;
		}

		/// <summary> Gets the hash code. </summary>
		/// <returns> The hash code. </returns>
		public override int GetHashCode()
		{
			// Uses the same comparer as Equals; null Path hashes to 0, which matches because two
			// null paths compare equal.
			return Path == null ? 0 : System.StringComparer.CurrentCultureIgnoreCase.GetHashCode(Path);
		}

		/// <summary> A string that represents the object. </summary>
		/// <returns> A <see langword="string"/> that represents this object. </returns>
		public string ConvertToShortPath()
		{
			return ConvertToShortPath(Path);
		}

		/// <summary> Gets a string that represents this instance. </summary>
		/// <returns> A <see langword="string"/> that represents this instance. </returns>
		public override string ToString()
		{
			// Check for null/empty strings.
			if (string.IsNullOrEmpty(Path))
			{
				return "Current Path is undefined";
			}

			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Current Path = '{0}'", Path);
		}

		/// <summary> Finds the last index of the Volume or Directory Separator starting from the end "x:\.." and "\..\y" return the same index for the root path separator. </summary>
		/// <param name="path"> The path. </param>
		/// <returns> The found index or -1. </returns>
		internal static int ReverseFindPathSeparator(string path)
		{
			var toFind = new[] { System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar, System.IO.Path.VolumeSeparatorChar };
			// The root case is handled inside ReverseFind, so roots return their last index.
			int index = ReverseFind(path, toFind);

			// Check to see if the separator found is a volume separator that does not start the path or is not a drive letter.
			if (index != -1 && index != 1 && path[index] == System.IO.Path.VolumeSeparatorChar && path[index] != System.IO.Path.DirectorySeparatorChar)
			{
				// A ':' that is not at index 1 cannot be a drive separator, so the path is treated
				// as having no separator.
				return -1;
			}

			return index;
		}

		/// <summary> Reverse find the given characters (does not stop at the directory separator character). </summary>
		/// <param name="path">   The path to check. </param>
		/// <param name="toFind"> An array containing the characters to find in the path. </param>
		/// <returns> The index of the reverse found characters. </returns>
		internal static int ReverseFind(string path, char[] toFind)
		{
			if (!string.IsNullOrEmpty(path))
			{
				// Special case for root paths, do not use normal reverse find.
				if (Sage.IO.PathUtils.IsRoot(path))
				{
					// Return the directory separator character.
					return path.Length - 1;
				}

				// Searches the whole string from the end across all the given characters at each
				// position.
				for (int i = path.Length - 1; i >= 0; i--)
				{
					foreach (char destinationChar in toFind)
					{
						if (path[i] == destinationChar)
						{
							return i;
						}
					}
				}
			}

			return -1;
		}

		/// <summary> Gets the last folder name. Handles the case of a path that is a root folder (c:\, C:, and/or C:\Temp\). </summary>
		/// <param name="path"> Pathname of the file. </param>
		/// <returns> The last folder name for the specified path. </returns>
		internal static string GetFolderName(string path)
		{
			return Sage.IO.PathUtils.GetFolderName(path);
		}

		/// <summary> Gets the parent directory. </summary>
		/// <param name="path"> The path to get the parent directory of. </param>
		/// <returns> The directory, or null if a parent could not be found. </returns>
		internal static string GetDirectory(string path)
		{
			return Sage.IO.PathUtils.GetDirectoryName(path);
		}

		/// <summary> Gets the file name. Performs string check and does not use the file system like the <see cref="GetFolderName"/> function (C:\temp\this is valid). </summary>
		/// <param name="path"> Pathname of the file. </param>
		/// <returns> The file name for the specified path. </returns>
		internal static string GetFileName(string path)
		{
			return Sage.IO.PathUtils.GetFileName(path);
		}

		/// <summary> Validate the path and all contained file names. </summary>
		/// <param name="path"> Full pathname of the file. </param>
		private static void ValidatePath(string path)
		{
			// Check for a path separator.
			if (!ContainsPathSeparator(path))
			{
				// A bare name such as "file.txt" is rejected; every stored path must contain a
				// directory part or a drive prefix.
				throw new System.InvalidOperationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Strings.NoDirectory, path));
			}

			// Let the framework validate the full path and the file name (throws on invalid values).
			System.IO.Path.GetFullPath(path);
			// Same as above: it throws on invalid characters in .NET Framework, and the result is
			// unused.
			System.IO.Path.GetFileName(path);
		}
	}
}
