namespace Sage.PInvoke
{
	using System;
	using System.Runtime.InteropServices;

	//logical values for returns from the OleMessageFilter methods
	public enum ServerCall
	{
		/// <summary>
		/// These values must match the SERVERCALL constants COM passes and expects.
		/// </summary>
		IsHandler = 0,
		Retry = 1,
		Callback = 2,
		Cancel = 3
	}

	//declare status to dwMessageProcessStatus of OleMessageFilter methods
	public enum PendingMsg
	{
		/// <devdoc>
		///     Cancel call.
		/// </devdoc>
		CancelCall = 0,

		/// <devdoc>
		///     Wait, but don't process messages.
		/// </devdoc>
		WaitNoProcess = 1,

		/// <devdoc>
		///     Wait, but still process messages.
		/// </devdoc>
		WaitDefProcess = 2
	}

	/// <summary>
	/// The methods must stay in this order, because COM calls them by vtable slot after IUnknown.
	/// </summary>
	[ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
	Guid("00000016-0000-0000-C000-000000000046"),
	System.Security.SuppressUnmanagedCodeSecurity]
	//IOleMessageFilter interface declaration
	public interface IOleMessageFilter
	{
		/// <summary>
		/// PreserveSig hands the raw return value to COM instead of mapping it to an HRESULT or an
		/// exception.
		/// </summary>
		[PreserveSig]
		ServerCall HandleInComingCall(
							MessageFilterCallType dwCallType,
							IntPtr hTaskCaller,
							int dwTickCount,
							InterfaceInfo[] lpInterfaceInfo
							);

		[PreserveSig]
		int RetryRejectedCall(
							[In]
						IntPtr hTaskCallee,
							int dwTickCount,
							ServerCall dwRejectType
							);

		[PreserveSig]
		PendingMsg MessagePending(
							[In]
						IntPtr hTaskCallee,
							int dwTickCount,
							MessageFilterPendingType dwPendingType
							);
	}

	//OleMessageFilter class, provide easy way for user override, do a whole better than 
	//IOleMessageFilter while use it

	public class OleMessageFilter : MarshalByRefObject, IDisposable, IOleMessageFilter
	{
		IOleMessageFilter m_oldFilter = null;
		bool m_disposed = false;

		/// <summary>
		/// Milliseconds COM waits before retrying a rejected call.
		/// </summary>
		public static int DefaultRetryRejectedTimeout
		{
			get { return 100; }
		}

		public OleMessageFilter()
			: base()
		{
			SupportRetry = true;
			IsRegistered = false;
		}

		~OleMessageFilter()
		{
			Dispose(false);
		}

		public bool SupportRetry
		{
			get;
			set;
		}

		public bool IsRegistered
		{
			get;
			private set;
		}

		/// <summary>
		/// you should invoke this method after any IOLEMessageFilter method occur
		/// </summary>
		public void Register()
		{
			// Unregister first to restore the earlier filter. Otherwise m_oldFilter would capture
			// this filter itself, and Unregister could never restore the filter that was there
			// before.
			if (IsRegistered)
			{
				Unregister();
			}

			// CoRegisterMessageFilter applies to the calling thread's apartment. Unregister has to
			// run on the same thread to put the saved filter back.
			int retCode = Ole32.CoRegisterMessageFilter(this, out m_oldFilter);
			IsRegistered = true;
		}

		public void Unregister()
		{
			if (IsRegistered)
			{
				IOleMessageFilter dummy;
				// Puts back the filter that was active before Register. The filter handed back is
				// this one, so it is not needed.
				int retCode = Ole32.CoRegisterMessageFilter(m_oldFilter, out dummy);
				IsRegistered = false;
			}
		}

		#region System.Runtime.InteropServices.IOleMessageFilter Members

		ServerCall IOleMessageFilter.HandleInComingCall(
											MessageFilterCallType dwCallType,
											IntPtr hTaskCaller,
											int dwTickCount,
											InterfaceInfo[] lpInterfaceInfo)
		{
			// just do some custom actions here, the return code should
			// be returned by a virtual call
			return OnHandleInComingCall(dwCallType, hTaskCaller,
				dwTickCount, lpInterfaceInfo);
		}

		int IOleMessageFilter.RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, ServerCall dwRejectType)
		{
			// just do some custom actions here, the return code should
			// be returned by a virtual call
			return OnRetryRejectedCall(hTaskCallee, dwTickCount, dwRejectType);
		}

		PendingMsg IOleMessageFilter.MessagePending(IntPtr hTaskCallee, int dwTickCount, MessageFilterPendingType dwPendingType)
		{
			// just do some custom actions here, the return code should
			// be returned by a virtual call
			return OnMessagePending(hTaskCallee, dwTickCount, dwPendingType);
		}

		#endregion

		#region Virtual Methods
		// if you want to customize the action for different IOleMessageFilter method, 
		// just override these virtual method. These method will invoke by the actual method 
		// defined in IOleMessageFilter interface. Custom the return code to tell the caller 
		// about the OleMessageFilter execution result.

		/// <summary>
		/// Handle incoming thread requests.
		/// </summary>
		/// <param name='dwCallType'>Call type.</param>
		/// <param name='hTaskCaller'>Caller task handle.</param>
		/// <param name='dwTickCount'>Elapsed tick count.</param>
		/// <param name='lpInterfaceInfo'>Interface info.</param>
		/// <returns>
		/// <para>This method  returns <see cref='ServerCall.IsHandler'/> to indicate a call is dispatchable.</para>
		/// <para>return <see cref='ServerCall.Retry'/> to reject the call, and than <onlink localid='Sys.Runtime.InteropServices.IOleMessageFilter.RetryRejectedCall'/> will be invoked.</para>
		/// </returns>
		protected virtual ServerCall OnHandleInComingCall(
												MessageFilterCallType dwCallType,
												IntPtr hTaskCaller,
												int dwTickCount,
												InterfaceInfo[] lpInterfaceInfo)
		{
			return ServerCall.IsHandler;
		}

		/// <summary>
		/// Decide a rejected call should retry or be cancelled.
		/// </summary>
		/// <param name='hTaskCallee'>Callee id.</param>
		/// <param name='dwTickCount'>Elapsed tick count.</param>
		/// <param name='dwRejectType'>Reject type.</param>
		/// <returns>
		/// This method returns retry timeout if need to retry the calling or negative value if cancalled calling. 
		/// By default if this will return the value depand on <see cref='OleMessageFilter.SupportRetry'/>.
		/// </returns>
		protected virtual int OnRetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, ServerCall dwRejectType)
		{
			// COM reads -1 as cancel, which makes the call fail. A value of 100 or more means wait
			// that many milliseconds and retry.
			if (SupportRetry)
				return DefaultRetryRejectedTimeout;
			else
				return -1;
		}

		/// <summary>
		/// Messages are pending in the queue.
		/// </summary>
		/// <param name='hTaskCallee'>Callee id.</param>
		/// <param name='dwTickCount'>Elapsed tick count.</param>
		/// <param name='dwPendingType'>Reject type.</param>
		/// <returns>Need to handle current message or not.</returns>
		/// <remarks>Return <see cref='PendingMsg.WaitNoProcess'/> to wait to send the current message. Return <see cref='PendingMsg.WaitDefProcess'/> to wait while dealing current message.</remarks>
		protected virtual PendingMsg OnMessagePending(
											IntPtr hTaskCallee,
											int dwTickCount,
											MessageFilterPendingType dwPendingType)
		{
			// Keeps waiting for the call without dispatching the pending message.
			return PendingMsg.WaitNoProcess;
		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Internal Implementation

		/// <summary>
		/// m_disposed stops a second Dispose or the finalizer from unregistering again.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!m_disposed)
			{
				Unregister();
				m_disposed = true;
			}
		}
		#endregion
	}
}
