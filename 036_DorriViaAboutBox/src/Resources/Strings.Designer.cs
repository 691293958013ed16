namespace DorriVia.AboutBox.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DorriVia.AboutBox.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        internal static string AllRightsReserved => ResourceManager.GetString("AllRightsReserved", Culture);
        
        internal static string CompanyName => ResourceManager.GetString("CompanyName", Culture);
        
        internal static string CopyrightNotice => ResourceManager.GetString("CopyrightNotice", Culture);
        
        internal static string ProductName => ResourceManager.GetString("ProductName", Culture);
    }
}
