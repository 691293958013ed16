namespace renlaVio.Bridge.DorriVia
{
    using System;
    using System.Runtime.InteropServices;
    using Interop.PEDataObj;

    /// <summary>
    ///     Class PeComServerHelper.
    /// </summary>
    public class PeComServerHelper
    {

        /// <summary>
        /// The license array
        /// </summary>
        private static readonly char[] LicenseArray = "LICENSE_KEY_PLACEHOLDER".ToCharArray();

        /// <summary>
        ///     The iidi unknown
        /// </summary>
        public readonly Guid IidIUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        /// <summary>
        ///     The iidi class factory2
        /// </summary>
        public readonly Guid IidIClassFactory2 = new Guid("B196B28F-BAB4-101A-B69C-00AA00341D07");

        /// <summary>
        ///     The clsid pecom server
        /// </summary>
        public readonly Guid ClsidPecomServer = new Guid("5E58676F-4346-11D3-8AA4-0000A00B056F");

        /// <summary>
        ///     The lic key
        /// </summary>
        public readonly string LicKey = new string(LicenseArray);

        /// <summary>
        ///     Creates the pecom server.
        /// </summary>
        /// <returns>PECOMServer.</returns>
        public PECOMServer CreatePecomServer()
        {
            // Readonly fields cannot be passed by ref outside a constructor, so each GUID is
            // copied into a local first.
            var classFactoryGuid = IidIClassFactory2;
            var clsid = ClsidPecomServer;
            object obj = null;
            // Asks for the class factory through IClassFactory2, the factory interface that
            // accepts a runtime licence key. InprocServer alone means only an in-process DLL
            // registration is tried, so the server must be registered for this process's bitness.
            // ThrowExceptionForHR throws on any failure HRESULT and lets success codes through.
            Marshal.ThrowExceptionForHR(NativeMethods.CoGetClassObject(ref clsid, Clsctx.InprocServer, 
                IntPtr.Zero, ref classFactoryGuid, out obj));
            object peComServerInstance;
            var iunknown = IidIUnknown;
            // The cast throws InvalidCastException if the server's factory does not implement
            // IClassFactory2. Both unknowns are null because there is no aggregation, and the
            // reserved pointer must be null. The key is marshalled as a BSTR, and the server
            // rejects it with a failure HRESULT if it does not match, which then throws.
            Marshal.ThrowExceptionForHR(((IClassFactory2)obj).CreateInstanceLic(null, null,
                ref iunknown, LicKey, out peComServerInstance));

            // The instance was requested as IUnknown, so this cast is where an object lacking the
            // PECOMServer interface fails with InvalidCastException.
            return (PECOMServer)peComServerInstance;
        }

        #region Nested type: IClassFactory

        /// <summary>
        ///     Interface IClassFactory
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("00000001-0000-0000-C000-000000000046")]
        public interface IClassFactory
        {
            /// <summary>
            ///     Creates the instance.
            /// </summary>
            /// <param name="pUnkOuter">The p unk outer.</param>
            /// <param name="riid">The riid.</param>
            /// <param name="ppvObject">The PPV object.</param>
            /// <returns>System.Int32.</returns>
            int CreateInstance(
                [MarshalAs(UnmanagedType.Interface)] object pUnkOuter,
                [In] ref Guid riid,
                [MarshalAs(UnmanagedType.Interface)] out object ppvObject);

            /// <summary>
            ///     Locks the server.
            /// </summary>
            /// <param name="fLock">The f lock.</param>
            void LockServer([In] int fLock);
        }

        #endregion

        #region Nested type: IClassFactory2

        /// <summary>
        ///     Interface IClassFactory2
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("B196B28F-BAB4-101A-B69C-00AA00341D07")]
        public interface IClassFactory2
        {
            /// <summary>
            ///     Creates the instance.
            /// </summary>
            /// <param name="pUnkOuter">The p unk outer.</param>
            /// <param name="riid">The riid.</param>
            /// <param name="ppvObject">The PPV object.</param>
            /// <returns>System.Int32.</returns>
            int CreateInstance(
                [MarshalAs(UnmanagedType.Interface)] object pUnkOuter,
                [In] ref Guid riid,
                [MarshalAs(UnmanagedType.Interface)] out object ppvObject);

            /// <summary>
            ///     Locks the server.
            /// </summary>
            /// <param name="fLock">The f lock.</param>
            void LockServer([In] int fLock);

            /// <summary>
            ///     Gets the license information.
            /// </summary>
            /// <param name="licInfo">The license information.</param>
            /// <returns>System.Int32.</returns>
            int GetLicInfo(IntPtr licInfo);

            /// <summary>
            ///     Requests the license key.
            /// </summary>
            /// <param name="dwReserved">The dw reserved.</param>
            /// <param name="pbstrKey">The PBSTR key.</param>
            /// <returns>System.Int32.</returns>
            int RequestLicKey([In] uint dwReserved, out string pbstrKey);

            /// <summary>
            ///     Creates the instance license.
            /// </summary>
            /// <param name="pUnkOuter">The p unk outer.</param>
            /// <param name="pUnkReserved">The p unk reserved.</param>
            /// <param name="riid">The riid.</param>
            /// <param name="bstrKey">The BSTR key.</param>
            /// <param name="ppvObject">The PPV object.</param>
            /// <returns>System.Int32.</returns>
            int CreateInstanceLic(
                [MarshalAs(UnmanagedType.Interface)] object pUnkOuter,
                [MarshalAs(UnmanagedType.Interface)] object pUnkReserved,
                [In] ref Guid riid,
                [MarshalAs(UnmanagedType.BStr)] string bstrKey,
                [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
        }

        #endregion

    }

    /// <summary>
    ///     Enum Clsctx
    /// </summary>
    internal enum Clsctx
    {
        /// <summary>
        ///     The inproc server
        /// </summary>
        InprocServer = 0x1
    }

    /// <summary>
    ///     Class NativeMethods.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        ///     Cogets the class object.
        /// </summary>
        /// <param name="rclsid">The rclsid.</param>
        /// <param name="dwClsContext">The dw cls context.</param>
        /// <param name="pServerInfo">The p server information.</param>
        /// <param name="riid">The riid.</param>
        /// <param name="ppv">The PPV.</param>
        /// <returns>System.Int32.</returns>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        internal static extern int CoGetClassObject(ref Guid rclsid, Clsctx dwClsContext,
            IntPtr pServerInfo, ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppv);
    }
}
