/*
 * Wraps a COM HRESULT integer and splits it into severity (bit 31), facility (bits 16 to 28) and
 * status code (low 16 bits). Static helpers do the same decoding on raw ints, and MakeHResult
 * builds values from the three parts. The instance properties either call those helpers or repeat
 * their bit arithmetic on the stored value. GetDescription asks the system message table, through
 * Kernel32.FormatMessage, for text describing the code.
 */
namespace Sage.PInvoke
{
	using System;

	public class HResult
	{
		/// <summary>
		/// Raw 32-bit value that every instance property decodes; it is set only in the
		/// constructor.
		/// </summary>
		readonly int m_hResult;

		public static int S_OK
		{
			get { return 0; }
		}

		public static int S_FALSE
		{
			get { return 1; }
		}

		public static int E_FAIL
		{
			get { return unchecked((int)0x80004005); }
		}

		public static int E_ABORT
		{
			get { return unchecked((int)0x80004004); }
		}

		public static int E_NOTIMPL
		{
			get { return unchecked((int)0x80004001); }
		}

		public static int E_OUTOFMEMORY
		{
			get { return unchecked((int)0x8007000e); }
		}

		public static int E_INVALIDARG
		{
			get { return unchecked((int)0x80070057); }
		}

		public static int E_NOINTERFACE
		{
			get { return unchecked((int)0x80004002); }
		}

		public static int E_POINTER
		{
			get { return unchecked((int)0x80004003); }
		}

		public static int E_HANDLE
		{
			get { return unchecked((int)0x80070006); }
		}

		public static int E_ACCESSDENIED
		{
			get { return unchecked((int)0x80070005); }
		}

		public static int E_PENDING
		{
			get { return unchecked((int)0x8000000a); }
		}

		public static int E_UNEXPECTED
		{
			get { return unchecked((int)0x8000ffff); }
		}

		public HResult(int hResult)
		{
			m_hResult = hResult;
		}

		public string GetDescription()
		{
			string buf = String.Empty;
			IntPtr source = IntPtr.Zero;
			IntPtr arguments = IntPtr.Zero;

			// The flags request system message text, and the buffer is passed by ref so buf
			// receives the text.
			Kernel32.FormatMessage(
							0x1000 |	// FORMAT_MESSAGE_FROM_SYSTEM
							0x0100,		// FORMAT_MESSAGE_ALLOCATE_BUFFER
							ref source,
							m_hResult,
							0,
							ref buf,
							1024,
							arguments
							);
			return buf;
		}

		public FacilityCode Facility
		{
			// The arithmetic shift sign-extends, and the mask drops those bits: 0x80070057 becomes
			// 0xFFFF8007 and then 7.
			get { return (FacilityCode)((m_hResult >> 16) & 0x1FFF); }
		}

		public int StatusCode
		{
			get { return (m_hResult & 0xFFFF); }
		}

		public SeverityLevel Severity
		{
			// Only bit 31 survives the mask, so this is 1 for negative values and 0 otherwise.
			get { return (SeverityLevel)((m_hResult >> 31) & 0x1); }
		}

		public bool IsSucceeded
		{
			get { return Succeeded(m_hResult); }
		}

		public bool IsSucceededOK
		{
			get { return SucceededOK(m_hResult); }
		}

		public bool IsSucceededNOK
		{
			get { return SucceededNOK(m_hResult); }
		}

		public bool IsFailed
		{
			get { return Failed(m_hResult); }
		}

		public int Value
		{
			get { return m_hResult; }
		}

		public static int MakeHResult(SeverityLevel level, FacilityCode facilityCode, int statusCode)
		{
			// statusCode is not masked, so it must fit in 0..0xFFFF or its high bits merge into
			// the facility field.
			return (int)level << 31 | (int)facilityCode << 16 | statusCode;
		}

		public static int GetStatusCodeFromHRESULT(int hResult)
		{
			return (hResult & 0xFFFF);
		}

		public static FacilityCode GetFacilityCodeFromHRESULT(int hResult)
		{
			return (FacilityCode)((hResult >> 16) & 0x1FFF);
		}

		public static SeverityLevel GetSeverityLevelFromHRESULT(int hResult)
		{
			return (SeverityLevel)((hResult >> 31) & 0x1);
		}

		public static bool GetIsErrorFromStatusCode(int statusCode)
		{
			// The uint cast makes the shift fill with zeros, so the result is exactly the top bit.
			return ((uint)statusCode >> 31) == 1;
		}

		public static bool Succeeded(int hResult)
		{
			// The sign bit is the severity bit, so S_FALSE (1) counts as success here.
			return hResult >= 0;
		}

		public static bool SucceededOK(int hResult)
		{
			return hResult == S_OK;
		}

		public static bool SucceededNOK(int hResult)
		{
			// True for S_FALSE as well as for every failure code, so it is not the same as Failed.
			return !SucceededOK(hResult);
		}

		public static bool Failed(int hResult)
		{
			return hResult < 0;
		}

		public static void VerifyOK(int hResult)
		{
			SucceededOK(hResult);
		}
	}
}
