namespace Sage.PInvoke
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The facility field (bits 16-28) of an HRESULT, as the Windows FACILITY_ constants.
	/// </summary>
	public enum FacilityCode
	{
		Null = 0,
		Rpc = 1,
		Dispatch = 2,
		Storage = 3,
		Itf = 4,
		Win32 = 7,
		Windows = 8,
		Security = 9,
		Control = 10,
		Cert = 11,
		Internet = 12
	}

	/// <summary>
	/// The severity bit (bit 31) of an HRESULT.
	/// </summary>
	public enum SeverityLevel
	{
		Success = 0,
		Error = 1
	}

	/// <summary>
	/// The COM CALLTYPE values passed to IMessageFilter.HandleInComingCall.
	/// </summary>
	public enum MessageFilterCallType
	{
		TopLevel = 1,
		Nested = 2,
		Async = 3,
		TopLevelCallPending = 4,
		AsyncCallPending = 5
	}

	/// <summary>
	/// The COM PENDINGTYPE values passed to IMessageFilter.MessagePending.
	/// </summary>
	public enum MessageFilterPendingType
	{
		TopLevel = 1,
		Nested = 2
	}

	/// <summary>
	/// The COM INTERFACEINFO structure: the object, interface and method of an incoming call.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct InterfaceInfo
	{
		[MarshalAs(UnmanagedType.IUnknown)]
		public object Unknown;
		public Guid InterfaceId;
		public short Method;
	}
}
