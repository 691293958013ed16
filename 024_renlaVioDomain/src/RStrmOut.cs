using System;
using System.Diagnostics.Contracts;

namespace renlaVio.Domain
{
	/*
	 * Base class for stream writing.
	 * The nesting count tracks how many objects are currently open.
	 */
	public abstract class RStrmOut
	{
		#region Instance data

		/// <summary>
		/// Every error recorded while writing this output is kept here until ClearError is called.
		/// </summary>
		private readonly RErrorSet _errorSet = new RErrorSet();

		protected RStrmOut()
		{
			// Subclasses are expected to increment NestCount in ObjectBegin and decrement it in
			// ObjectEnd.
			NestCount = 0;
		}
		public int NestCount { get; protected set; }

		// Error handling
		public int ErrorCount { get { return _errorSet.ErrorCount; } }
		#endregion

		#region Public Methods
		/// <summary>
		/// Call this once after writing. Open objects are reported only when no earlier error
		/// exists, so the first real cause is not buried. Returns true when there are no errors.
		/// </summary>
		public bool OutEnd()
		{
			if ((ErrorCount == 0) && (NestCount > 0))
				AddError(1, "Not all objects closed");
			return (ErrorCount == 0);
		}
		#endregion

		#region Error handling
		public enum Error
		{
			None = 0,
			Incmplt = 1,
			Other = 2,
		}
		/// <summary>
		/// Add an error or warning to the list stored for this file.
		/// </summary>
		/// <param name="errnum">[in] - Error or warning number.</param>
		/// <param name="text">[in] - Error text.</param>
		public void AddError(int errnum, string text)
		{
			string position = GetPosition();
			_errorSet.AddError(errnum, text, Domain.RError.Flag.Critical, position);
			return;
		}
		/// <summary>
		/// Clear all errors for this file.
		/// </summary>
		public void ClearError()
		{
			_errorSet.Clear();
			return;
		}
		/// <summary>
		/// Get the description of an error or warning.
		/// </summary>
		/// <param name="idx">[in] - Zero-based index.</param>
		/// <returns>Error or warning description or blank string if not available.</returns>
		public string GetErrorDescription(int idx = 0)
		{
			RError error = _errorSet.GetError(idx);
			return (error == null) ? "" : error.Description;
		}
		/// <summary>
		/// Get the number of an error or warning.
		/// </summary>
		/// <param name="idx">[in] - Zero-based index.</param>
		/// <returns>Error or warning number or -1 if not available.</returns>
		public int GetErrorNumber(int idx = 0)
		{
			RError error = _errorSet.GetError(idx);
			return (error == null) ? -1 : error.Number;
		}
		/// <summary>
		/// Get the position where an error or warning occurred.
		/// </summary>
		/// <param name="idx">[in] - Zero-based index.</param>
		/// <returns>Error or warning position or blank string if not available.</returns>
		public string GetErrorPosition(int idx = 0)
		{
			RError error = _errorSet.GetError(idx);
			return (error == null) ? "" : error.Position;
		}
		/// <summary>
		/// Return the current multi-character position where an error occurred.
		/// </summary>
		/// <returns>Position string or blank if not available.</returns>
		public string GetPosition()
		{
			return "";
		}
		#endregion

		#region Abstract Methods
		public abstract void ObjectBegin(string name);
		public abstract void ObjectEnd();
		public abstract void WriteBoolean(string name, bool data);
		public abstract void WriteDouble(string name, double data, int numberOfDecimalPoints);
		public abstract void WriteIdent(string name, string data);
		public abstract void WriteInteger(string name, int data);
		public abstract void WriteString(string name, string data);
		public abstract void WriteDateTime(string name, DateTime? data);
		public abstract void WriteToken(string name, string data);
		#endregion
	}
}
