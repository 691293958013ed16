namespace DorriVia.Messaging {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DataMessagesStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DataMessagesStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DorriVia.Messaging.DataMessagesStrings", typeof(DataMessagesStrings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Exit this window</summary>
        internal static string ExitWindowCommandLinkButton {
            get { return ResourceManager.GetString("ExitWindowCommandLinkButton", resourceCulture); }
        }

        /// <summary>No error information is available.</summary>
        internal static string NoErrorInfoAvailable {
            get { return ResourceManager.GetString("NoErrorInfoAvailable", resourceCulture); }
        }

        /// <summary>The connection information is not for a standard database.</summary>
        internal static string NotStandardDatabaseConnectionInfo {
            get { return ResourceManager.GetString("NotStandardDatabaseConnectionInfo", resourceCulture); }
        }
    }
}
