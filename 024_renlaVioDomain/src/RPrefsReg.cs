using System;
using Microsoft.Win32;

namespace renlaVio.Domain {
    /// <summary>
    /// Implementation of RPrefs that reads from some persistent store.
    /// In this case, the persistent store is a "registry" or similar.
    /// </summary>
    public class RPrefsReg : RPrefs {
        protected string RegKey;

        //------------------------------------------
        /// <summary>
        /// ctor for RPrefReg
        /// </summary>
        /// <param name="regKey">Base for key used for Windows Registry R/W operations</param>
        /// <returns>New RPrefReg instance</returns>
        public RPrefsReg(string regKey)
            : base() {
            RegKey = regKey;
        }
        //------------------------------------------
        public override string PrefRead(string key, ref bool success) {
            bool tryLocalMachine = false;
            string str = null;
            // CurrentUser is searched first and LocalMachine second, so a per-user value overrides
            // the machine-wide default.
            RegistryKey regRoot = Registry.CurrentUser;
            while (true) {
                RegistryKey regKey = regRoot.OpenSubKey(RegKey, false);
                if (regKey != null) {
                    Object regObj = regKey.GetValue(key);
                    regKey.Close();
                    if (regObj != null) {
                        str = regObj.ToString();
                        // success is set only when a value is found and never set to false here;
                        // callers must start it false.
                        success = true;
                        break;  // Found it!  Out of loop...
                    }
                }
                // The predefined root keys are closed after use.
                regRoot.Close();
                if (tryLocalMachine) { // No - we're finshed looking
                    break;
                }
                // First pass is CurrentUser - penetrate to LocalMachine
                regRoot = Registry.LocalMachine;
                tryLocalMachine = true;
            }
            return str;
        }
        public override void PrefWrite(string key, string str) {
            // Writes go only to CurrentUser, and only if the key already exists; otherwise the
            // value is silently not stored.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(RegKey, true);
            if (regKey != null) {
                // The value is stored as a registry string (REG_SZ), even for numbers and
                // booleans.
                regKey.SetValue(key, str);
                regKey.Close();
            }
        }
    }
    /// <summary>
    /// PLPrefs is a singleton that coordinates all preference reading and writing.
    /// Other code should obtain reference to this singleton if it wants to read
    /// or write preference values.
    /// This code coordinates with the physical store (often the registry or an
    /// application resource file).
    /// </summary>
    public class PLPrefs : RPrefsReg {
        protected static PLPrefs Prefs = null;  // Singleton
        //------------------------------------------
        /// <summary>
        /// Constructor for instance of PLPrefs.
        /// ctor is protected and can only be accessed by {Get()}.
        /// </summary>
        protected PLPrefs()
            : base(@"Software\renlaVio\renlaVio30\Preferences") {
        }
        //------------------------------------------
        /// <summary>
        /// First call establishes Singleton for instance of PLPrefs, doubling
        /// as both static constructor and static data.
        /// </summary>
        /// <returns>Reference to Singleton instance of PLPrefs class</returns>
        public static PLPrefs Get() {
            // The lazy creation has no lock, so two threads calling Get at the same time could
            // each construct an instance.
            if (Prefs == null) {
                Prefs = new PLPrefs();
            }
            return Prefs;
        }
    }
}
