/*
 * Tests Win32-style return codes, where zero means success, and plain bool results, so callers can
 * check either kind of result through the same method names.
 */
namespace Sage.PInvoke
{
	public static class Macros
	{
		const int m_errorSuccess = 0;
		const int m_errorMoreData = 234;	// ERROR_MORE_DATA

		#region Macros which take ints or bools
		public static bool Succeeded(int value)
		{
			return value == m_errorSuccess;
		}
		public static bool Succeeded(bool value)
		{
			return value;
		}

		public static bool Failed(int value)
		{
			// Any nonzero value, positive ones included, counts as failure here, unlike
			// HResult.Failed.
			return value != m_errorSuccess;
		}

		public static bool Failed(bool value)
		{
			return !value;
		}

		public static bool ErrorMoreData(int value)
		{
			return value == m_errorMoreData;
		}

		public static bool CheckErrorSuccess(int value)
		{
			return value == m_errorSuccess;
		}

		#endregion
	}
}
