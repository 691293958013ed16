/*
 * HTTP proxy status codes from 0 to 4, where zero means success.
 */
namespace renlaVio.Common.Http
{
	public enum ReturnStatus
	{ 
		ETKOPROXYDLL_SUCCESS = 00,
		ETKOPROXYDLL_ERROR_BAD_INPUT = 01,
		ETKOPROXYDLL_ERROR_EXCEPTION = 02,
		ETKOPROXYDLL_ERROR_INSUFFICIENT_BUFFER = 03,
		ETKOPROXYDLL_ERROR_UNKNOWN = 04
	};
}
