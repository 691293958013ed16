using System.Runtime.InteropServices;
using System.Text;

namespace DorriVia.Database {
   /// <summary>
   /// This is used to access functions in a native dll
   /// </summary>    
   internal static class SafeNativeMethods {
      /// <summary>
      /// All three imports bind to this one file name, so it must stay in the native library search
      /// path. The runtime loads it on first call, not when the class loads, so a missing file
      /// surfaces only when a method is first used.
      /// </summary>
      private const string LegacyDll = "EstLegacy.dll";

      /// <summary>
      /// This is a PInvoke call to the function GetPkgPwd in EstLegacy.dll
      /// </summary>
      [DllImport(LegacyDll, EntryPoint = "GetPkgPwd", 
            CharSet = CharSet.Ansi, BestFitMapping = false,
            CallingConvention = CallingConvention.Cdecl)]
      public static extern void GetPkgPwd(int lHashCode,
              [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpValue,
              int bufSize);

      /// <summary>
      /// This is a PInvoke call to the function GetAlgoKey in EstLegacy.dll
      /// </summary>
      [DllImport(LegacyDll, EntryPoint = "GetAlgoKey",
         CharSet = CharSet.Ansi, BestFitMapping = false,
         CallingConvention = CallingConvention.Cdecl)]
      public static extern void GetBytes1(int hashCode, int algorithm, System.IntPtr buffer);
      

      /// <summary>
      /// This is a PInvoke call to the function GetAlgoSalt in EstLegacy.dll
      /// </summary>
      [DllImport(LegacyDll, EntryPoint = "GetAlgoSalt",
         CharSet = CharSet.Ansi, BestFitMapping = false,
         CallingConvention = CallingConvention.Cdecl)]
      public static extern void GetBytes2(int hashCode, int algorithm, System.IntPtr buffer);
   }
}
