namespace DorriVia.Messaging {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SqlErrorStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SqlErrorStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DorriVia.Messaging.SqlErrorStrings", typeof(SqlErrorStrings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>&lt;a href="{0}"&gt;For more information about this error&lt;/a&gt;</summary>
        internal static string ForMoreInfoFooterLink {
            get { return ResourceManager.GetString("ForMoreInfoFooterLink", resourceCulture); }
        }

        /// <summary>The application will now close.</summary>
        internal static string ForceShutdownMainContentAppendMsg {
            get { return ResourceManager.GetString("ForceShutdownMainContentAppendMsg", resourceCulture); }
        }

        /// <summary>SQL Server Error</summary>
        internal static string SqlErrorTitle {
            get { return ResourceManager.GetString("SqlErrorTitle", resourceCulture); }
        }

        /// <summary>SQL Server error number</summary>
        internal static string SqlNativeErrorCode {
            get { return ResourceManager.GetString("SqlNativeErrorCode", resourceCulture); }
        }

        /// <summary>SQL Server Unhandled Exception</summary>
        internal static string SqlUnhandledExceptionTitle {
            get { return ResourceManager.GetString("SqlUnhandledExceptionTitle", resourceCulture); }
        }

        /// <summary>SQL Server Warning</summary>
        internal static string SqlWarningTitle {
            get { return ResourceManager.GetString("SqlWarningTitle", resourceCulture); }
        }
    }
}
