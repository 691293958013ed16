using System;
using System.Runtime.InteropServices;

namespace Sage.UserInteraction.TaskDialog
{
	/// <summary>
	/// The native PFTASKDIALOGCALLBACK, called by the system dialog for each notification.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int TaskDialogCallbackNative(IntPtr hwnd, uint msg, UIntPtr wParam, IntPtr lParam, IntPtr refData);
}
