/*
 * Declares six native entry points in one library, grouped as three name/value pairs, each taking
 * an integer and writing ANSI text into a caller-supplied buffer. None returns a status, so
 * callers see only what ends up in the buffer.
 */
using System.Runtime.InteropServices;
using System.Text;
namespace DorriVia.Licensing.Internal
{
  internal static class SafeNativeMethods
  {

        /// <summary>
        /// Every import below shares this name. The library is located by it on the first call, so
        /// a missing file shows up then as a DllNotFoundException rather than when the class loads.
        /// </summary>
        const string s_toolsDLL = "EstTools.dll";
        /// <summary>
        /// Cdecl means the caller pops the arguments. With BestFitMapping off, characters that have
        /// no ANSI equivalent are not swapped for look-alikes. The StringBuilder's capacity must be
        /// at least bufSize, because the native side may write that many characters.
        /// </summary>
        [DllImport(s_toolsDLL, SetLastError = false, PreserveSig = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern void GetESQLDBRAName(
                [MarshalAs(UnmanagedType.I4), In] int lHashCode,
                [MarshalAs(UnmanagedType.LPStr), In, Out] StringBuilder lpValue,
                int bufSize);

        [DllImport(s_toolsDLL, SetLastError = false, PreserveSig = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern void GetESQLDBRAValue(
                [MarshalAs(UnmanagedType.I4), In] 
                int lHashCode, 
                [MarshalAs(UnmanagedType.LPStr), In, Out] 
                StringBuilder lpValue, 
                int bufSize);

        [DllImport(s_toolsDLL, SetLastError = false, PreserveSig = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern void GetESQLDBPkgName(
                [MarshalAs(UnmanagedType.I4), In] int lHashCode,
                [MarshalAs(UnmanagedType.LPStr), In, Out] StringBuilder lpValue,
                int bufSize);

        /// <summary>
        /// As with every import here, SetLastError is false, so Marshal.GetLastWin32Error reports
        /// nothing from this call.
        /// </summary>
        [DllImport(s_toolsDLL, SetLastError = false, PreserveSig = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern void GetESQLDBPkgValue(
                [MarshalAs(UnmanagedType.I4), In] int lHashCode,
                [MarshalAs(UnmanagedType.LPStr), In, Out] StringBuilder lpValue,
                int bufSize);

        [DllImport(s_toolsDLL, SetLastError = false, PreserveSig = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern void GetESQLDBInstallerName(
                [MarshalAs(UnmanagedType.I4), In] int lHashCode,
                [MarshalAs(UnmanagedType.LPStr), In, Out] StringBuilder lpValue,
                int bufSize);

         [DllImport(s_toolsDLL, SetLastError = false, PreserveSig = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false)]
        public static extern void GetESQLDBInstallerValue(
                [MarshalAs(UnmanagedType.I4), In] int lHashCode,
                [MarshalAs(UnmanagedType.LPStr), In, Out] StringBuilder lpValue,
                int bufSize);

    }
}
