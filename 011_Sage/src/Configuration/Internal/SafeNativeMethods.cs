/*
 * Declares P/Invoke entry points and COM interfaces from fusion.dll for listing the assembly
 * cache. An enumerator comes from CreateAssemblyEnum, and each IAssemblyName it yields can be
 * asked for its name, version or display name.
 */
namespace Sage.Configuration.Internal
{
    #region Using Directives

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;

    #endregion

    /// <summary>
    /// Native methods and interfaces for querying the assembly cache.
    /// </summary>
    internal class SafeNativeMethods
    {
        /// <summary>
        /// The int result is an HRESULT and must be checked by the caller, since a failure here
        /// throws nothing.
        /// </summary>
        [DllImport("fusion.dll")]
        public static extern int CreateAssemblyEnum(out IAssemblyEnum ppEnum, IntPtr pUnkReserved, IAssemblyName pName, AssemblyCacheFlags flags, IntPtr pvReserved);

        /// <summary>
        /// The LPWStr marshaling passes the name as a UTF-16 string.
        /// </summary>
        [DllImport("fusion.dll")]
        public static extern int CreateAssemblyNameObject(out IAssemblyName ppAssemblyNameObj, [MarshalAs(UnmanagedType.LPWStr)] string szAssemblyName, CreateAssemblyNameObjectFlags flags, IntPtr pvReserved);

        /// <summary>
        /// Each value is a distinct bit, so they can be combined: GAC | NGenCache is 3.
        /// </summary>
        [Flags]
        public enum AssemblyCacheFlags
        {
            GAC = 2,
            DownloadCache = 4,
            NGenCache = 1
        }


        /// <summary>
        /// ALL is the sum of the other five bits: 1 + 2 + 4 + 32 + 128 = 167.
        /// </summary>
        [Flags]
        public enum AssemblyNameDisplayFlags
        {
            ALL = 167,
            CULTURE = 2,
            PROCESSORARCHITECTURE = 32,
            PUBLIC_KEY_TOKEN = 4,
            RETARGETABLE = 128,
            VERSION = 1
        }


        /// <summary>
        /// This enum is not marked Flags, so its values are used one at a time.
        /// </summary>
        public enum CreateAssemblyNameObjectFlags
        {
            CANOF_DEFAULT = 0,
            CANOF_PARSE_DISPLAY_NAME = 1
        }


        /// <summary>
        /// For an IUnknown-based ComImport interface, member order must match the native vtable
        /// order, so methods cannot be reordered or removed.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("21b8916c-f28e-11d2-a473-00c04f8ef448")]
        public interface IAssemblyEnum
        {
            /// <summary>
            /// PreserveSig keeps the HRESULT as the return value instead of turning failures into
            /// exceptions.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetNextAssembly(IntPtr pvReserved, out IAssemblyName ppName, int flags);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Reset();

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Clone(out IAssemblyEnum ppEnum);
        }


        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("CD193BC0-B4BC-11d2-9833-00C04FC31D2E")]
        public interface IAssemblyName
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetProperty(int PropertyId, IntPtr pvProperty, int cbProperty);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetProperty(int PropertyId, IntPtr pvProperty, ref int pcbProperty);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Finalize();

            /// <summary>
            /// The length is passed by reference so the native side can read the buffer size and
            /// write back the actual character count.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetDisplayName(StringBuilder pDisplayName, ref int pccDisplayName, int displayFlags);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Reserved(ref Guid guid, object obj1, object obj2, string string1, long llFlags, IntPtr pvReserved, int cbReserved, out IntPtr ppv);

            /// <summary>
            /// The length argument works as in GetDisplayName, but here it comes first, matching
            /// the native signature.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetName(ref int pccBuffer, StringBuilder pwzName);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetVersion(out int versionHi, out int versionLow);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int IsEqual(IAssemblyName pAsmName, int cmpFlags);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Clone(out IAssemblyName pAsmName);
        }
    }
}
