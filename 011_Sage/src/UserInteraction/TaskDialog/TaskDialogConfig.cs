/*
 * Managed mirror of the native TASKDIALOGCONFIG structure passed by reference to
 * TaskDialogIndirect; field order and Pack = 4 must match the native layout.
 */
using System;
using System.Runtime.InteropServices;
using Sage.UserInteraction.TaskDialog;

namespace Sage.UserInteraction.TaskDialog
{
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Auto)]
	public struct TaskDialogConfig
	{
		/// <summary>
		/// Must hold the marshaled size of this struct, for example
		/// Marshal.SizeOf(typeof(TaskDialogConfig)), before the call.
		/// </summary>
		internal uint cbSize;
		internal IntPtr hwndParent;
		internal IntPtr hInstance;
		internal TaskDialogFlags dwFlags;
		internal TaskDialogCommonButtons dwCommonButtons;
		/// <summary>
		/// Each string field is forced to LPWStr, so it marshals as UTF-16 whatever CharSet.Auto
		/// picks.
		/// </summary>
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string pszWindowTitle;
		internal IntPtr MainIcon;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string pszMainInstruction;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string pszContent;
		internal uint cButtons;
		/// <summary>
		/// Points to unmanaged memory holding cButtons button entries, so the count and the array
		/// must agree.
		/// </summary>
		internal IntPtr pButtons;
		internal int nDefaultButton;
		internal uint cRadioButtons;
		internal IntPtr pRadioButtons;
		internal int nDefaultRadioButton;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string pszVerificationText;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string pszExpandedInformation;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string pszExpandedControlText;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string pszCollapsedControlText;
		internal IntPtr FooterIcon;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string pszFooter;
		/// <summary>
		/// The delegate must stay referenced while the dialog is open so the garbage collector does
		/// not collect it.
		/// </summary>
		internal TaskDialogCallbackNative pfCallback;
		internal IntPtr lpCallbackData;
		internal uint cxWidth;
	}
}
