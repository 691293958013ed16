namespace DorriVia.Messaging.LicenseAndActivation {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LicenseManagerStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LicenseManagerStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DorriVia.Messaging.LicenseAndActivation.LicenseManagerStrings", typeof(LicenseManagerStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ActivationRetryTaskDlg {
            get {
                return ResourceManager.GetString("ActivationRetryTaskDlg", resourceCulture);
            }
        }
        
        internal static string ActivationRetryTaskDlg_Content {
            get {
                return ResourceManager.GetString("ActivationRetryTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string ActivationRetryTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("ActivationRetryTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string ComputerNameChangedTaskDlg {
            get {
                return ResourceManager.GetString("ComputerNameChangedTaskDlg", resourceCulture);
            }
        }
        
        internal static string ComputerNameChangedTaskDlg_Content {
            get {
                return ResourceManager.GetString("ComputerNameChangedTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string ComputerNameChangedTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("ComputerNameChangedTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string DemoButton {
            get {
                return ResourceManager.GetString("DemoButton", resourceCulture);
            }
        }
        
        internal static string DemoModeTaskDlg {
            get {
                return ResourceManager.GetString("DemoModeTaskDlg", resourceCulture);
            }
        }
        
        internal static string DemoModeTaskDlg_Content {
            get {
                return ResourceManager.GetString("DemoModeTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string DemoModeTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("DemoModeTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string DemoPeriodExpiredTaskDlg {
            get {
                return ResourceManager.GetString("DemoPeriodExpiredTaskDlg", resourceCulture);
            }
        }
        
        internal static string DemoPeriodExpiredTaskDlg_Content {
            get {
                return ResourceManager.GetString("DemoPeriodExpiredTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string DemoPeriodExpiredTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("DemoPeriodExpiredTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string FailedToActivateMsg {
            get {
                return ResourceManager.GetString("FailedToActivateMsg", resourceCulture);
            }
        }
        
        internal static string FailedToAuthenticateTaskDlg {
            get {
                return ResourceManager.GetString("FailedToAuthenticateTaskDlg", resourceCulture);
            }
        }
        
        internal static string FailedToAuthenticateTaskDlg_Content {
            get {
                return ResourceManager.GetString("FailedToAuthenticateTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string FailedToAuthenticateTaskDlg_ExpandedInformation {
            get {
                return ResourceManager.GetString("FailedToAuthenticateTaskDlg_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string FailedToAuthenticateTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("FailedToAuthenticateTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string LicenseManagerErrorTaskDlg {
            get {
                return ResourceManager.GetString("LicenseManagerErrorTaskDlg", resourceCulture);
            }
        }
        
        internal static string LicenseManagerErrorTaskDlg_Content {
            get {
                return ResourceManager.GetString("LicenseManagerErrorTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string LicenseManagerErrorTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("LicenseManagerErrorTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string LicenseManagerGenericTaskDlg {
            get {
                return ResourceManager.GetString("LicenseManagerGenericTaskDlg", resourceCulture);
            }
        }
        
        internal static string LicenseManagerGenericTaskDlg_Content {
            get {
                return ResourceManager.GetString("LicenseManagerGenericTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string LicenseManagerGenericTaskDlg_ExpandedInformation {
            get {
                return ResourceManager.GetString("LicenseManagerGenericTaskDlg_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string LicenseManagerGenericTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("LicenseManagerGenericTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string NoLicenseAvailableForApplicationTaskDlg {
            get {
                return ResourceManager.GetString("NoLicenseAvailableForApplicationTaskDlg", resourceCulture);
            }
        }
        
        internal static string NoLicenseAvailableForApplicationTaskDlg_CommandLinkButton1 {
            get {
                return ResourceManager.GetString("NoLicenseAvailableForApplicationTaskDlg_CommandLinkButton1", resourceCulture);
            }
        }
        
        internal static string NoLicenseAvailableForApplicationTaskDlg_CommandLinkButton2 {
            get {
                return ResourceManager.GetString("NoLicenseAvailableForApplicationTaskDlg_CommandLinkButton2", resourceCulture);
            }
        }
        
        internal static string NoLicenseAvailableForApplicationTaskDlg_Content {
            get {
                return ResourceManager.GetString("NoLicenseAvailableForApplicationTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string NoLicenseAvailableForApplicationTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("NoLicenseAvailableForApplicationTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string NoLicenseAvailableForApplicationTaskDlg_MainInstructionAlt {
            get {
                return ResourceManager.GetString("NoLicenseAvailableForApplicationTaskDlg_MainInstructionAlt", resourceCulture);
            }
        }
        
        internal static string RegistrationNameMissingMsg {
            get {
                return ResourceManager.GetString("RegistrationNameMissingMsg", resourceCulture);
            }
        }
    }
}
