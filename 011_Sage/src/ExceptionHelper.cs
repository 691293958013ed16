using System;
using System.Security;
using System.Threading;

namespace Sage
{
	/// <summary>
	/// Provides utility methods for dealing with exceptions.
	/// </summary>
	public static class ExceptionHelper
	{
		/// <summary>
		/// Determines whether the current exception is safe for catch (not a system critical exception).
		/// </summary>
		public static bool IsCatchableExceptionType(Exception exception)
		{
			// A null argument throws instead of returning false.
			if (exception == null)
				throw new ArgumentNullException("exception");
			
			// Avoid using a chain of  "is" operations, and instead force an exact type match.
			// This is necessary since some type, like SecurityException, get subclasses quite a lot
			// (e.g., PolicyException), and we don't want to suppress these checks since they are
			// legitimate to get thrown, e.g., for CAS-based failures.
			Type exceptionType = exception.GetType();

			// Every listed type except SecurityException is matched exactly, so subclasses of
			// those types count as catchable. SecurityException uses IsAssignableFrom, so it and
			// every subclass count as not catchable.
			return 
				(exceptionType != StackOverflowType &&
				exceptionType != OutOfMemoryType &&
				exceptionType != ThreadAbortType &&
				exceptionType != NullReferenceType &&
				exceptionType != AccessViolationType &&
				!SecurityType.IsAssignableFrom(exceptionType));
		}

		// optimization: avoid instance variables for frequent calls.
		static readonly Type StackOverflowType = typeof(StackOverflowException);
		static readonly Type OutOfMemoryType = typeof(OutOfMemoryException);
		static readonly Type NullReferenceType = typeof(NullReferenceException);
		static readonly Type AccessViolationType = typeof(AccessViolationException);
		static readonly Type ThreadAbortType = typeof(ThreadAbortException);
		static readonly Type SecurityType = typeof(SecurityException);
	}
}
