using System;
using System.Globalization;
using DorriVia.Database;
using DorriVia.Data;
using DorriVia.Resources;
using DorriVia.DataAccess;
using System.Data.Common;

namespace DorriVia.DataAccess
{
	/// <summary>
	/// Validates the estimate name.
	/// </summary>
	internal static class EstimateNameValidator
	{
		/// <summary>
		/// Validates that the specified estimate name is proper for an Estimating estimate name,
		/// and does not already exist in the specified database.
		/// </summary>
		/// <param name="estimateName"></param>
		/// <param name="estimateConnectionInfo"></param>
		/// <param name="branchId"></param>
		/// <exception cref="System.ArgumentNullException">Thrown if the estimateName or estimateConnectionInfo
		/// parameters is null.</exception>
		/// <returns>String.empty if validation success.  Otherwise the reason for the InvalidEstimateNameException.</returns>
		public static string TryValidate(string estimateName, EstimateDBConnectionInfo estimateConnectionInfo, Guid branchId)
		{
			// Only name-validation failures become messages; ArgumentNullException and other
			// exceptions still propagate.
			try
			{
				Validate(estimateName, estimateConnectionInfo, branchId);
				// An empty string is the success signal, so failure messages must never be empty.
				return String.Empty;
			}
			catch (InvalidEstimateNameException ex)
			{
				return ex.Message;
			}

		}

		/// <summary>
		/// Validates that the specified estimate name is proper for an Estimating estimate name,
		/// and does not already exist in the specified database.
		/// </summary>
		/// <param name="estimateName"></param>
		/// <param name="estimateConnectionInfo"></param>
		/// <param name="branchId"></param>
		/// <exception cref="System.ArgumentNullException">Thrown if the estimateName or estimateConnectionInfo
		/// parameters is null.</exception>
		/// <exception cref="InvalidEstimateNameException">Thrown if the specified estimateName is not valid or
		/// if the database cannot be opened for validation or if the estimateName already
		/// exists in the database.</exception>
		public static void Validate(string estimateName, EstimateDBConnectionInfo estimateConnectionInfo, Guid branchId)
		{
			if (estimateName == null)
				throw new ArgumentNullException("estimateName");
			if (estimateConnectionInfo == null)
				throw new ArgumentNullException("estimateConnectionInfo");

			// The cheap local checks run first so that the database is queried only for a name
			// that is non-blank and at most 100 characters.
			ValidateNonempty(estimateName);
			ValidateMaxLength(estimateName);
			ValidateUniqueName(estimateName, estimateConnectionInfo, branchId);
		}

		/// <summary>
		/// Validates that the specified estimate name is not empty or all whitespace.
		/// </summary>
		/// <param name="estimateName"></param>
		/// <exception cref="System.ArgumentNullException">Thrown if the estimateName is null.</exception>
		/// <exception cref="InvalidEstimateNameException">Thrown if the estimate name is empty or all white space.</exception>
		public static void ValidateNonempty(string estimateName)
		{
			if (estimateName == null)
				throw new ArgumentNullException("estimateName");

			// The empty check comes first so that "" gets the empty message rather than the
			// all-whitespace one.
			if (string.IsNullOrEmpty(estimateName))
				throw new InvalidEstimateNameException(Strings.EmptyEstimateNameExceptionMsg);
			else if (string.IsNullOrWhiteSpace(estimateName))
				throw new InvalidEstimateNameException(Strings.AllWhiteSpaceEstimateNameExceptionMsg);
		}

		/// <summary>
		/// Validates that the specified estimate name is not too long for an Estimating estimate.
		/// </summary>
		/// <param name="estimateName"></param>
		/// <exception cref="System.ArgumentNullException">Thrown if the estimateName is null.</exception>
		/// <exception cref="InvalidEstimateNameException">Thrown if the estimateName is too long.</exception>
		public static void ValidateMaxLength(string estimateName)
		{
			if (estimateName == null)
				throw new ArgumentNullException("estimateName");

			// A name of exactly 100 characters passes and 101 fails; the limit is also passed into
			// the message text.
			if (string.IsNullOrEmpty(estimateName))
				throw new InvalidEstimateNameException(Strings.EmptyEstimateNameExceptionMsg);
			else if (estimateName.Length > 100)
				throw new InvalidEstimateNameException(string.Format(CultureInfo.CurrentCulture, Strings.TooLongEstimateNameExceptionMsg, 100));
		}

		/// <summary>
		/// Validates that the specified estimate name does not already exist in a database.
		/// </summary>
		/// <param name="estimateName"></param>
		/// <param name="estimateDBConnectionInfo"></param>
		/// <param name="branchId"></param>
		/// <exception cref="System.ArgumentNullException">Thrown if the estimateName or estimateDBConnectionInfo
		/// parameters is null.</exception>
		/// <exception cref="InvalidEstimateNameException">Thrown if the database cannot be opened for validation or if the estimateName already
		/// exists in the database.</exception>
		public static void ValidateUniqueName(string estimateName, EstimateDBConnectionInfo estimateDBConnectionInfo, Guid branchId)
		{
			if (estimateName == null)
				throw new ArgumentNullException("estimateName");
			// This repeats the empty check so the method works when called on its own, outside
			// Validate.
			if (string.IsNullOrEmpty(estimateName))
				throw new InvalidEstimateNameException(Strings.EmptyEstimateNameExceptionMsg);
			if (estimateDBConnectionInfo == null)
				throw new ArgumentNullException("estimateDBConnectionInfo");

			EstimateDBService estimateDBService = new EstimateDBService(estimateDBConnectionInfo);
			// An empty branch id means no branch filter, so the existence check is not narrowed to
			// one branch.
			BranchEntity branchEntity = (branchId != Guid.Empty) ? new BranchEntity() { Id = branchId } : null;
			try
			{
				// The uniqueness test compares against existing estimates at the time of the call,
				// so a name could still be taken before the estimate is created.
				if (estimateDBService.EstimateExists(estimateName, branchEntity))
					throw new InvalidEstimateNameException(string.Format(CultureInfo.CurrentCulture, Strings.EstimateNameNotUnique, estimateName, estimateDBConnectionInfo.Name));
			}
			catch (DbException ex)
			{
				// Database failures are reported as name-validation failures, so TryValidate
				// returns them as messages instead of throwing.
				throw new InvalidEstimateNameException(string.Format(CultureInfo.CurrentCulture, Strings.EstimateNameValidatorCommunicationFailureMsg, estimateName, estimateDBConnectionInfo.Name, ex.Message));
			}
		}
	}
}
