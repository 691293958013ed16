namespace Sage.IO
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Text;
  using DorriVia;

  /// <summary>
  /// An encapsulation of a file or directory path.
  /// </summary>
  /// <remarks>
  /// This class allows one to perform path operations without having to used the unsafe para-static class called
  /// Path.  Also this class asserts the Item is a file path, or directory path.
  /// </remarks>
  public sealed class PathString
  {
    /// <summary>Default number of characters used when shortening a path.</summary>
    private const int MaxCharsShortenedPath = 20;

    /// <summary>Initializes a new instance of the <see cref="PathString" /> class.</summary>
    /// <param name="path">Path value.</param>
    public PathString(string path)
    {
      SetPath(path);
    }

    /// <summary>Initializes a new instance of the <see cref="PathString" /> class.</summary>
    /// <param name="value">File or Directory path.</param>
    /// <exception cref="System.ArgumentNullException">When the PathString value is null.</exception>
    public PathString(PathString value)
    {
      // Use property here to determine whether this path is valid
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }

      SetPath(value.Path);
    }

    /// <summary>Initializes a new instance of the <see cref="PathString" /> class.</summary>
    public PathString()
    {
    }

    /// <summary>Gets a date formatted for creating a file name from.</summary>
    public static string DateTimeForFileName
    {
      // This uses a 12-hour clock with AM/PM and no seconds, so names made within the same minute
      // collide. The current culture may change the AM/PM text.
      get { return DateTime.Now.ToString("MM-dd-yyyy hh-mm tt", CultureInfo.CurrentCulture); }
    }

    /// <summary>Gets a string comprised of all invalid characters.</summary>
    public static string InvalidFileNameString
    {
      get
      {
        StringBuilder strBuilder = new StringBuilder();

        // Control characters are left out so the result can be shown to users, which means it is
        // not a complete list for validation.
        foreach (char ch in System.IO.Path.GetInvalidFileNameChars())
        {
          if (!char.IsControl(ch))
          {
            strBuilder.Append(ch.ToString());
          }
        }

        return strBuilder.ToString();
      }
    }

    /// <summary>Gets a string comprised of all invalid path characters.</summary>
    public static string InvalidPathString
    {
      get
      {
        StringBuilder strBuilder = new StringBuilder();

        foreach (char ch in System.IO.Path.GetInvalidPathChars())
        {
          if (!char.IsControl(ch))
          {
            strBuilder.Append(ch.ToString());
          }
        }

        return strBuilder.ToString();
      }
    }

    /// <summary>Gets the path.</summary>
    public string Path { get; private set; }

    /// <summary>Implicit conversion from a string to PathString.</summary>
    /// <param name="path">The path.</param>
    /// <returns>A new path object.</returns>
    public static implicit operator PathString(string path)
    {
      return new PathString(path);
    }

    /// <summary>Comparison for equality.</summary>
    /// <param name="path1">Left hand path.</param>
    /// <param name="path2">Right hand path.</param>
    /// <returns>True if the paths are equal.</returns>
    public static bool operator ==(PathString path1, PathString path2)
    {
      if ((object)path1 == (object)path2)
      {
        return true;
      }

      if ((object)path1 == null || (object)path2 == null)
      {
        return false;
      }

      return path1.Equals(path2);
    }

    /// <summary>Comparison for inequality.</summary>
    /// <param name="path1">Left hand path.</param>
    /// <param name="path2">Right hand path.</param>
    /// <returns>True if the paths are not equal.</returns>
    public static bool operator !=(PathString path1, PathString path2)
    {
      return !(path1 == path2);
    }

    /// <summary>
    /// Gets an array of invalid characters in the skip file name set.
    /// </summary>
    /// <returns>List of chars.</returns>
    public static char[] GetInvalidExcelFileNameChars()
    {
      // These extra characters are added on top of the OS set. Duplicates are absorbed by the set,
      // and the order of the returned array is not defined.
      HashSet<char> invalidExcelChars = System.IO.Path.GetInvalidFileNameChars().ToHashSet();
      invalidExcelChars.Add(']');
      invalidExcelChars.Add('[');
      invalidExcelChars.Add('<');
      invalidExcelChars.Add('>');
      invalidExcelChars.Add('?');
      invalidExcelChars.Add(':');
      invalidExcelChars.Add('|');
      invalidExcelChars.Add('*');
      return invalidExcelChars.ToArray();
    }

    /// <summary>Convert a path to a shorter version that can be used in UI Controls.</summary>
    /// <param name="path">The path to shorten.</param>
    /// <returns>The shortened path.</returns>
    public static string ConvertToShortPath(string path)
    {
      return ConvertToShortPath(path, MaxCharsShortenedPath);
    }

    /// <summary>Convert a path to a shorter version that can be used in UI Controls.</summary>
    /// <param name="path">The path to shorten.</param>
    /// <param name="maxChars">The maximum characters.</param>
    /// <returns>The shortened path.</returns>
    public static string ConvertToShortPath(string path, int maxChars)
    {
      if (string.IsNullOrEmpty(path))
      {
        return string.Empty;
      }

      // Five characters are reserved for the "..." and the two separators that may be added. For
      // example, the default of 20 allows 15 characters of path.
      maxChars -= 5;

      if (path.Length <= maxChars)
      {
        return path;
      }

      string beginString;
      string endString;

      // if we have a filename take as many characters from the back as possible
      if (HasFileName(path))
      {
        string fileName = GetFileName(path);
        // If the file name is longer than the budget, no characters are taken from the front.
        // For example, a 20-character name with maxChars 20 gives an empty beginning.
        beginString = path.Substring(0, Math.Max(0, maxChars - fileName.Length));
        endString = fileName;
      }
      else
      {
        // Up to 20 characters are taken from the end, and whatever budget remains from the front.
        // With the default overload, no characters are taken from the front.
        beginString = path.Substring(0, Math.Max(0, maxChars - MaxCharsShortenedPath));
        endString = path.Substring(Math.Max(0, path.Length - MaxCharsShortenedPath));
      }

      if (!beginString.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
      {
        beginString += System.IO.Path.DirectorySeparatorChar;
      }

      if (!endString.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
      {
        endString = System.IO.Path.DirectorySeparatorChar + endString;
      }

      // For example, "C:\Jobs\2020\Plans\site.est" at 20 gives "C:\Jobs\...\site.est".
      return string.Format(CultureInfo.InvariantCulture, "{0}...{1}", beginString, endString);
    }

    /// <summary>
    /// Check a path to see if it has invalid characters.
    /// </summary>
    /// <param name="path">Path to check.</param>
    /// <returns><see langword="true" /> if the path contains invalid characters.</returns>
    public static bool HasInvalidCharacters(string path)
    {
      return HasInvalidPathCharacters(path) || HasInvalidFileNameCharacters(path);
    }

    /// <summary>
    /// Check a path to see if it has invalid path characters.
    /// </summary>
    /// <param name="path">Path to check.</param>
    /// <returns><see langword="true" /> if the path contains invalid characters.</returns>
    public static bool HasInvalidPathCharacters(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return false;
      }

      // Only the directory part is checked, so invalid characters in the file name are the concern
      // of HasInvalidFileNameCharacters.
      path = GetAbsoluteDirectory(path);

      if (string.IsNullOrEmpty(path))
      {
        return false;
      }

      // Check for invalid chars
      char[] chars = System.IO.Path.GetInvalidPathChars();
      return path.IndexOfAny(chars) != -1;
    }

    /// <summary>
    /// Check a path to see if it has invalid file name characters.
    /// </summary>
    /// <param name="path">Path to check.</param>
    /// <returns><see langword="true" /> if the path contains invalid characters.</returns>
    public static bool HasInvalidFileNameCharacters(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return false;
      }

      string file = GetFileName(path);

      if (string.IsNullOrEmpty(file))
      {
        // A path with no file name part, such as one ending in a separator, is checked whole, so
        // separators in it count as invalid file name characters.
        file = path;
      }

      // Check for invalid chars
      return CheckInvalidFileNameChars(file);
    }

    /// <summary>
    /// Check a specified file name for invalid characters as specified by the system (OS).
    /// </summary>
    /// <param name="fileName">File name to check.</param>
    /// <returns><see langword="true" /> if the file name contains invalid file name characters.</returns>
    public static bool CheckInvalidFileNameChars(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return false;
      }

      char[] chars = System.IO.Path.GetInvalidFileNameChars();
      return fileName.IndexOfAny(chars) != -1;
    }

    /// <summary>
    /// Replace any invalid file name characters with underscores.
    /// </summary>
    /// <param name="fileName">File name to replace chars in.</param>
    /// <returns>The corrected file name.</returns>
    public static string ReplaceInvalidFileNameChars(string fileName)
    {
      return ReplaceInvalidFileNameChars(fileName, "_");
    }

    /// <summary>
    /// Replace any invalid file name characters with a specified replacement value.
    /// </summary>
    /// <param name="fileName">File name to replace chars in.</param>
    /// <param name="replacement">Replacement value.</param>
    /// <returns>The corrected file name.</returns>
    public static string ReplaceInvalidFileNameChars(string fileName, string replacement)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return string.Empty;
      }

      foreach (char ch in System.IO.Path.GetInvalidFileNameChars())
      {
        // This replaces each invalid character in turn. Separators are among them, so a full path
        // becomes a single name.
        fileName = StringHelper.Replace(fileName, ch.ToString(CultureInfo.CurrentCulture), replacement);
      }

      return fileName;
    }

    /// <summary>Validate that the file name does not have illegal formatting characters.</summary>
    /// <param name="path">The file name to validate.</param>
    /// <returns>True if the format is ok.</returns>
    public static bool ValidateFileName(string path)
    {
      // This runs before the empty check, which is harmless because it returns false for empty
      // input.
      if (HasInvalidFileNameCharacters(path))
      {
        return false;
      }

      if (string.IsNullOrEmpty(path))
      {
        return false;
      }

      string name = GetFileName(path);

      if (string.IsNullOrEmpty(name))
      {
        return false;
      }

      // These characters will fail on Windows XP when you try and SaveAdd a file already in use, but
      // for Windows Vista and above they are ok.  Therefore we need to test them here too.
      name = StringHelper.Replace(name, System.IO.Path.DirectorySeparatorChar.ToString(), string.Empty);
      name = StringHelper.Replace(name, System.IO.Path.AltDirectorySeparatorChar.ToString(), string.Empty);

      return !string.IsNullOrEmpty(name);
    }

    /// <summary>Check whether the full path exists.</summary>
    /// <param name="path">The path.</param>
    /// <returns><see langword="true" /> If the path exists.</returns>
    public static bool Exists(string path)
    {
      return IsFile(path, true) || IsDirectory(path, true);
    }

    /// <summary>
    /// Check whether the path is a file.
    /// </summary>
    /// <param name="path">Path to check.</param>
    /// <param name="mustExist">Flag specifying whether the path must exist or only have a valid file extension.</param>
    /// <returns><see langword="true" /> if the path is a file.</returns>
    public static bool IsFile(string path, bool mustExist)
    {
      if (string.IsNullOrEmpty(path))
      {
        return false;
      }

      // An existing file wins even without an extension. Otherwise, when existence is not
      // required, any extension makes the path count as a file.
      if (File.Exists(path))
      {
        return true;
      }

      return !mustExist && HasFileExtension(path);
    }

    /// <summary>
    /// Check whether the path is a directory.
    /// </summary>
    /// <param name="path">Path to check.</param>
    /// <param name="mustExist">Flag specifying whether the path must exist or only have no file extension.</param>
    /// <returns><see langword="true" /> if the path is a directory.</returns>
    public static bool IsDirectory(string path, bool mustExist)
    {
      if (string.IsNullOrEmpty(path))
      {
        return false;
      }

      if (Directory.Exists(path))
      {
        return true;
      }

      if (mustExist)
      {
        return false;
      }

      // Without a required existence check, an extension-less file path is also reported as a
      // directory.
      return !HasFileExtension(path);
    }

    /// <summary>
    /// Check a path to see if the specified path contains a directory separator char.
    /// </summary>
    /// <param name="path">Item to search for directory separator char.</param>
    /// <returns><see langword="true" /> if the item contains a directory separator.</returns>
    public static bool ContainsPathSeparator(string path)
    {
      if (path == null)
      {
        return false;
      }

      // A drive-relative path such as "C:file" counts as having a separator, because the colon at
      // index 1 is accepted.
      return ReverseFindPathSeparator(path) != -1;
    }

    /// <summary>
    /// Check for a valid file name.
    /// </summary>
    /// <param name="path">Item to search for directory separator char.</param>
    /// <returns><see langword="true" /> if the item contains a valid file name.</returns>
    public static bool HasFileName(string path)
    {
      return !string.IsNullOrEmpty(GetFileName(path));
    }

    /// <summary>
    /// Get the aboslute directory from a path.
    /// </summary>
    /// <param name="path">The path to get the directory from.</param>
    /// <returns>The directory name, or String.Empty.</returns>
    public static string GetAbsoluteDirectory(string path)
    {
      return PathUtils.GetAbsoluteDirectoryName(path);
    }

    /// <summary>
    /// Quickly get the drive letter from a path.
    /// </summary>
    /// <param name="path">Path to get drive letter from.</param>
    /// <returns>The drive letter or string.empty.</returns>
    public static string GetDriveLetter(string path)
    {
      // Only a letter followed by a colon at position 1 counts. UNC paths return empty.
      if (!string.IsNullOrEmpty(path)
          && path.Length > 1
          && path[1] == System.IO.Path.VolumeSeparatorChar)
      {
        return path[0].ToString();
      }

      return string.Empty;
    }

    /// <summary>
    /// Check if a path contains a file extension in it.
    /// </summary>
    /// <param name="path">Path to check.</param>
    /// <returns><see langword="true" /> if path has a file extension.</returns>
    /// <remarks>HasFileExtension is expensive as it parses the entire path chars.</remarks>
    /// <remarks>
    /// Do not use in string validation.
    /// </remarks>
    public static bool HasFileExtension(string path)
    {
      try
      {
        // In .NET Framework this throws for invalid path characters, which is mapped to "no
        // extension".
        return System.IO.Path.HasExtension(path);
      }
      catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
        // Path contained illegal string chars, unknown to .Net 
        return false;
      }
    }

    /// <summary>
    /// Get a file extension if one exists.
    /// </summary>
    /// <param name="path">Path to get file extension from.</param>
    /// <returns>The file extension or string.empty.</returns>
    public static string GetFileExtension(string path)
    {
      try
      {
        return System.IO.Path.GetExtension(path);
      }
      catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
        // Path contained illegal string chars, unknown to .Net 
        return string.Empty;
      }
    }

    /// <summary>
    /// Add trailing separators to a path.
    /// </summary>
    /// <param name="path">Path to add trailing separators to.</param>
    /// <returns>A valid file system path.</returns>
    public static string AddTrailingSeparator(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return string.Empty;
      }

      PathUtils.AddTrailingSeparator(ref path);
      path = PathUtils.Normalize(path);
      return path;
    }

    /// <summary>
    /// Strip trailing separators in a path.
    /// </summary>
    /// <param name="path">Path to remove trailing separators from.</param>
    /// <returns>A valid file system path.</returns>
    public static string StripTrailingSeparator(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return string.Empty;
      }

      // Must normalize as some invalid path chars are valid on alternate language versions of the OS.
      path = PathUtils.Normalize(PathUtils.StripTrailingSlash(path));
      return path;
    }

    /// <summary>
    /// Set the path values and properties.
    /// </summary>
    /// <param name="path">Path to set.</param>
    /// <exception cref="System.ArgumentNullException">When the path argument is <see langword="null" /> or empty.</exception>
    /// <exception cref="System.ArgumentException">When the path contains invalid path chars.</exception>
    public void SetPath(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        // ArgumentNullException is also thrown for an empty string, and CheckPath relies on this
        // to show the empty-path message.
        throw new ArgumentNullException("path", Strings.NullPath);
      }

      ValidatePath(path);

      // Validation happens before assignment, so a failed SetPath leaves the previous Path
      // unchanged.
      Path = PathUtils.StripTrailingSlash(path);
    }

    /// <summary>
    /// Set the path of this object if the passed path is valid.
    /// </summary>
    /// <param name="path">The path to set.</param>
    /// <returns><see langword="true" /> if the passed path is valid.</returns>
    public bool TrySetPath(string path)
    {
      try
      {
        // Exceptions that IsCatchableExceptionType lets through are not caught, so only
        // recoverable failures return false.
        SetPath(path);
        return true;
      }
      catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
        // A bad path was given.
        return false;
      }
    }

    /// <summary>
    /// Check to see if this instance contains a specified string.
    /// </summary>
    /// <param name="value">The value to check for.</param>
    /// <returns><see langword="true" /> if the path contains the following string.</returns>
    public bool Contains(string value)
    {
      return Contains(value, out _);
    }

    /// <summary>
    /// Check to see if this instance contains a specified string.
    /// </summary>
    /// <param name="value">The value to check for.</param>
    /// <param name="index">The index that this object was found, or -1 if it is not found.</param>
    /// <returns><see langword="true" /> if the path contains the following string.</returns>
    public bool Contains(string value, out int index)
    {
      // This throws if the instance was built with the parameterless constructor, because Path is
      // still null.
      index = this.Path.IndexOf(value, StringComparison.OrdinalIgnoreCase);
      return (index != -1);
    }

    /// <summary>
    /// Check whether the full path exists.
    /// </summary>
    /// <returns><see langword="true" /> if the path exists.</returns>
    public bool Exists()
    {
      return Exists(this.Path);
    }

    /// <summary>
    /// Check whether the path is a file.
    /// </summary>
    /// <returns><see langword="true" /> if the path is a file.</returns>
    public bool IsFile()
    {
      return IsFile(this.Path, true);
    }

    /// <summary>
    /// Check whether the path is a file.
    /// </summary>
    /// <param name="mustExist">Flag specifying whether the path must exist or only have a valid file extension.</param>
    /// <returns><see langword="true" /> if the path is a file.</returns>
    public bool IsFile(bool mustExist)
    {
      return IsFile(this.Path, mustExist);
    }

    /// <summary>
    /// Check whether the path is a directory.
    /// </summary>
    /// <returns><see langword="true" /> if the path is a directory.</returns>
    public bool IsDirectory()
    {
      return IsDirectory(this.Path, true);
    }

    /// <summary>
    /// Check whether the path contains a directory separator char.
    /// </summary>
    /// <returns><see langword="true" /> if the path contains a directory separator.</returns>
    public bool ContainsPathSeparator()
    {
      return ContainsPathSeparator(this.Path);
    }

    /// <summary>
    /// Get a file name from the full path.
    /// </summary>
    /// <returns>A file name.</returns>
    public string GetFileName()
    {
      return GetFileName(this.Path);
    }

    /// <summary>
    /// Get a folder name from the full path.
    /// </summary>
    /// <returns>A folder name.</returns>
    public string GetFolderName()
    {
      return GetFolderName(this.Path);
    }

    /// <summary>
    /// Get a directory from the full path.
    /// </summary>
    /// <returns>A directory.</returns>
    public string GetDirectory()
    {
      return GetDirectory(this.Path);
    }

    /// <summary>
    /// Get the aboslute directory from a path.
    /// </summary>
    /// <returns>The path.</returns>
    public string GetAbsoluteDirectory()
    {
      return GetAbsoluteDirectory(this.Path);
    }

    /// <summary>
    /// Check whether the path is empty.
    /// </summary>
    /// <returns><see langword="true" /> if the path is empty.</returns>
    public bool IsEmpty()
    {
      return string.IsNullOrEmpty(this.Path);
    }

    /// <summary>
    /// Get a file extension if one exists.
    /// </summary>
    /// <returns>The file extension or string.empty.</returns>
    public string GetFileExtension()
    {
      return GetFileExtension(this.Path);
    }

    /// <summary>
    /// Check if a path is a root drive.
    /// </summary>
    /// <returns><see langword="true" /> if a valid path that is root.</returns>
    public bool IsRoot()
    {
      return !string.IsNullOrEmpty(this.Path) && PathUtils.IsRoot(this.Path);
    }

    /// <summary>
    /// Strip the trailing separators from a path.
    /// </summary>
    public void StripTrailingSeparator()
    {
      this.Path = StripTrailingSeparator(this.Path);
    }

    /// <summary>
    /// Append a path to this path.
    /// </summary>
    /// <param name="path">Path to append.</param>
    public void Append(string path)
    {
      if (!string.IsNullOrEmpty(path))
      {
        // Combine replaces the current path when the appended one is rooted, and this bypasses
        // SetPath validation.
        this.Path = System.IO.Path.Combine(this.Path, path);
      }
    }

    /// <summary>
    /// Set a file extension for the path.
    /// </summary>
    /// <param name="extension">The extension to use.</param>
    public void ChangeFileExtension(string extension)
    {
      if (!string.IsNullOrEmpty(extension))
      {
        this.Path = System.IO.Path.ChangeExtension(this.Path, extension);
      }
    }

    /// <summary>Determines whether the specified Object is equal to the current Object.</summary>
    /// <param name="obj">The Object to compare with the current Object.</param>
    /// <returns>True if the specified Object is equal to the current Object; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
      PathString other = obj as PathString;
      // Equality ignores case under the current culture, while the hash code below is ordinal, so
      // the two can disagree for culture-sensitive case pairs.
      return other != null && string.Compare(this.Path, other.Path, true, CultureInfo.CurrentCulture) == 0;
    }

    /// <summary>If the two path string objects are equal, their HashCode must also be the same.</summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
      return StringHelper.GetOrdinalHashCode(this.Path);
    }

    /// <summary>Returns a string that represents the current object.</summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
      if (string.IsNullOrEmpty(this.Path))
      {
        return "Current Path is undefined";
      }

      return string.Format(CultureInfo.InvariantCulture, "Current Path = '{0}'", this.Path);
    }

    /// <summary>
    /// Find a directory separator char in a string from the end of the string.
    /// </summary>
    /// <param name="path">The string to find the directory separator.</param>
    /// <returns>-1 if the specified string does not contain a directory separator char.</returns>
    internal static int ReverseFindPathSeparator(string path)
    {
      char[] chars = new[]
                       {
                         System.IO.Path.AltDirectorySeparatorChar,
                         System.IO.Path.DirectorySeparatorChar,
                         System.IO.Path.VolumeSeparatorChar
                       };

      int slashPosition = ReverseFind(path, chars);

      // Must check for and account for \\server or https:\\
      // Since for a network share if VolumeSeparatorChar as ( : ) is returned it is not valid since the directory separator char is not included in the name
      if ((slashPosition != -1) && (1 != slashPosition) && (path[slashPosition] == System.IO.Path.VolumeSeparatorChar) && (path[slashPosition] != System.IO.Path.DirectorySeparatorChar))
      {
        // We have a volume char and not a path char
        return -1;
      }

      return slashPosition;
    }

    /// <summary>Find in a string from the end of the string.</summary>
    /// <param name="path">The path to check for chars in.</param>
    /// <param name="toFind">Character array to find.</param>
    /// <returns>The position to find it in from the end of the string, or -1.</returns>
    internal static int ReverseFind(string path, char[] toFind)
    {
      if (!string.IsNullOrEmpty(path))
      {
        // Path is a root drive, return the root position
        if (PathUtils.IsRoot(path))
        {
          // For a root such as "C:\", the last index is returned without scanning.
          return (path.Length - 1);
        }

        // Backtracking find
        for (int character = (path.Length - 1); character >= 0; character--)
        {
          foreach (char find in toFind)
          {
            if (path[character] == find)
            {
              return character;
            }
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// Get a folder name from a path.
    /// </summary>
    /// <param name="path">The item to get the folder name from.</param>
    /// <returns>The folder name.</returns>
    internal static string GetFolderName(string path)
    {
      return PathUtils.GetFolderName(path);
    }

    /// <summary>
    /// Get a directory from a path.
    /// </summary>
    /// <param name="path">The item to get the directory name from.</param>
    /// <returns>The directory name.</returns>
    internal static string GetDirectory(string path)
    {
      return PathUtils.GetDirectoryName(path);
    }

    /// <summary>
    /// Get a file name from a path.
    /// </summary>
    /// <param name="path">The item to get the file name from.</param>
    /// <returns>The file name.</returns>
    internal static string GetFileName(string path)
    {
      return PathUtils.GetFileName(path);
    }

    /// <summary>
    /// Check whether the string is a valid path.
    /// </summary>
    /// <param name="path">The string to check.</param>
    /// <exception cref="System.InvalidOperationException">When no directory separator is found.</exception>
    private static void ValidatePath(string path)
    {
      // Invalid arguement
      if (!ContainsPathSeparator(path))
      {
        // A path with no directory separator is rejected by design, and CheckPath maps this
        // exception to the no-directory message.
        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, Strings.NoDirectory, path));
      }

      // Both calls are made only for the exceptions they throw on invalid characters or over-long
      // paths. Their results are ignored.
      System.IO.Path.GetFullPath(path);
      System.IO.Path.GetFileName(path);
    }
  }
}
