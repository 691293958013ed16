/*
 * Holds a database name, a primary data file path and a log file path, and reports problems with
 * them through IDataErrorInfo and two public validation calls. Every check goes through
 * TryValidateProperty, which hands each value to DBNameValidator or StringValidator along with a
 * property name. The Error getter, TryValidate and Validate pass null as that name, while the
 * indexer passes the requested column. The setters turn null into an empty string, so the
 * validators always receive a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.Validation;



namespace DorriVia.Data
{
	/// <summary>
	///  This class is used to hold the parameters for database attachment.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Does not contain a disposable field")]
	internal sealed class AttachDBInfo : IDataErrorInfo
	{
		#region data members
		private string databaseName = string.Empty;
		private string primaryDataFilePath = string.Empty;
		private string logFilePath = string.Empty;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumDBNameLength = 123;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumPrimaryDataFilePathLength = 260;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumLogFilePathLength = 260;
		#endregion
		#region member properties
		/// <summary>
		/// Gets an error message indicating what is wrong with this object.
		/// </summary>
		/// <returns>The first validation error message. The default is an empty string ("").</returns>
		public string Error
		{
			get
			{
				// Runs the checks with null as the property name and reports only the first
				// message, so two failing values still yield one string.
				var results = TryValidatePropertyPrivate(null);
				if (results != null && results.Count > 0)
				{
					return results[0].ErrorMessage;
				}
				return string.Empty;
			}
		}

		public string DBName
		{
			get
			{
				return databaseName;
			}
			set
			{
				databaseName = value ?? string.Empty;
			}
		}

		public string PrimaryDataFilePath
		{
			get
			{
				return primaryDataFilePath;
			}
			set
			{
				primaryDataFilePath = value ?? string.Empty;
			}
		}

		public string LogFilePath
		{
			get
			{
				return logFilePath;
			}
			set
			{
				logFilePath = value ?? string.Empty;
			}
		}

		public string this[string columnName]
		{
			get
			{
				// A null or empty column name returns no error without running any validator.
				if (string.IsNullOrEmpty(columnName))
				{
					return string.Empty;
				}

				var result = TryValidatePropertyPrivate(columnName);
				if (result != null && result.Count > 0)
				{
					return result[0].ErrorMessage;
				}
				// No errors
				return string.Empty;
			}
		}
		#endregion
		#region methods
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool TryValidate(ICollection<ValidationResult> validationResults)
		{
			if (validationResults == null)
			{
				throw new ArgumentNullException("validationResults");
			}

			// Counting the entries already in the caller's collection keeps earlier results from
			// affecting the answer: a collection of 2 that grows to 3 returns false, and one that
			// stays at 2 returns true.
			int originalErrorCount = validationResults.Count;
			TryValidateProperty(null, validationResults);
			return (validationResults.Count - originalErrorCount == 0);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void Validate()
		{
			var results = TryValidatePropertyPrivate(null);
			if (results == null || results.Count == 0)
			{
				return;
			}
			// Only the first failure goes into the exception; any further results are dropped.
			throw new ValidationException(results[0], null, this);
		}

		private void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			DBNameValidator.TryValidateProperty(propertyName, "DBName", DBName, results);
			// The primary path and the log path go to different StringValidator methods, and each
			// is bounded by its 260-character constant.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "PrimaryDataFilePath", MaximumPrimaryDataFilePathLength, PrimaryDataFilePath, results);
			StringValidator.TryValidatePropertyLength(propertyName, "LogFilePath", MaximumLogFilePathLength, LogFilePath, results);
		}

		private IList<ValidationResult> TryValidatePropertyPrivate(string propertyName)
		{
			// A fresh list on each call lets Error, the indexer and Validate read results without
			// touching any caller's collection.
			var results = new List<ValidationResult>();
			TryValidateProperty(propertyName, results);
			return results;
		}
		#endregion
	}
}
