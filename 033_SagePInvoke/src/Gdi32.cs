namespace Sage.PInvoke
{
	using System;
	using System.Runtime.InteropServices;

	public static class Gdi32
	{
		/// <summary>
		/// Returns the number of scan lines copied, or 0 on failure. A null lpvBits fills in only
		/// the header pointed to by lpbmi.
		/// </summary>
		public static int GetDIBits(
			IntPtr hdc,                        // handle to DC
			IntPtr hbmp,                       // handle to bitmap
			int uStartScan,                    // first scan line to set in destination bitmap
			int cScanLines,                    // number of scan lines to copy
			IntPtr lpvBits,                    // address of array for bitmap bits
			IntPtr lpbmi,              // address of structure with bitmap data
			int uUsage                     // type of color indexes to use
		)
		{
			return SafeNativeMethods.GetDIBits(hdc, hbmp, uStartScan, cScanLines, lpvBits, lpbmi, uUsage);
		}

		/// <summary>
		/// Passing IntPtr.Zero gives a memory DC compatible with the screen. The caller owns the
		/// handle and must free it with DeleteDC.
		/// </summary>
		public static IntPtr CreateCompatibleDC(IntPtr hdc)
		{
			return SafeNativeMethods.CreateCompatibleDC(hdc);
		}

		public static IntPtr CreateDC(
			[MarshalAs(UnmanagedType.LPTStr)] string lpDriverName,
			IntPtr lpDeviceName,
			IntPtr lpOutput,
			IntPtr lpInitData
		) 
		{
			return SafeNativeMethods.CreateDC(lpDriverName, lpDeviceName, lpOutput, lpInitData);
		}

		/// <summary>
		/// Frees DCs from CreateDC or CreateCompatibleDC.
		/// </summary>
		public static int DeleteDC(IntPtr hdc)
		{
			return SafeNativeMethods.DeleteDC(hdc);
		}

		/// <summary>
		/// A GDI object must not still be selected into a DC when it is deleted.
		/// </summary>
		public static bool DeleteObject(IntPtr hObject)
		{
			return SafeNativeMethods.DeleteObject(hObject);
		}
	}
}
