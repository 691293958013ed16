namespace DorriVia.Messaging
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class JobCostStrings
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal JobCostStrings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DorriVia.Messaging.JobCostStrings", typeof(JobCostStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string JobCostExtensionExportExceptionTaskDlg
        {
            get
            {
                return ResourceManager.GetString("JobCostExtensionExportExceptionTaskDlg", resourceCulture);
            }
        }

        internal static string JobCostExtensionExportExceptionTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("JobCostExtensionExportExceptionTaskDlg_Content", resourceCulture);
            }
        }

        internal static string JobCostExtensionExportExceptionTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("JobCostExtensionExportExceptionTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string JobCostExtensionLogonExceptionTaskDlg
        {
            get
            {
                return ResourceManager.GetString("JobCostExtensionLogonExceptionTaskDlg", resourceCulture);
            }
        }

        internal static string JobCostExtensionLogonExceptionTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("JobCostExtensionLogonExceptionTaskDlg_Content", resourceCulture);
            }
        }

        internal static string JobCostExtensionLogonExceptionTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("JobCostExtensionLogonExceptionTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string JobCostInterfaceExceptionTaskDlg
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceExceptionTaskDlg", resourceCulture);
            }
        }

        internal static string JobCostInterfaceExceptionTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceExceptionTaskDlg_Content", resourceCulture);
            }
        }

        internal static string JobCostInterfaceExceptionTaskDlg_ExpandedInfo
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceExceptionTaskDlg_ExpandedInfo", resourceCulture);
            }
        }

        internal static string JobCostInterfaceExceptionTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceExceptionTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string JobCostInterfaceNotSetupTaskDlg
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceNotSetupTaskDlg", resourceCulture);
            }
        }

        internal static string JobCostInterfaceNotSetupTaskDlg_CommandLinkButton1
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceNotSetupTaskDlg_CommandLinkButton1", resourceCulture);
            }
        }

        internal static string JobCostInterfaceNotSetupTaskDlg_CommandLinkButton2
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceNotSetupTaskDlg_CommandLinkButton2", resourceCulture);
            }
        }

        internal static string JobCostInterfaceNotSetupTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceNotSetupTaskDlg_Content", resourceCulture);
            }
        }

        internal static string JobCostInterfaceNotSetupTaskDlg_Content_Query
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceNotSetupTaskDlg_Content_Query", resourceCulture);
            }
        }

        internal static string JobCostInterfaceNotSetupTaskDlg_ExpandedInfo
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceNotSetupTaskDlg_ExpandedInfo", resourceCulture);
            }
        }

        internal static string JobCostInterfaceNotSetupTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("JobCostInterfaceNotSetupTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string JobCostJobNumberNotFoundTaskDlg
        {
            get
            {
                return ResourceManager.GetString("JobCostJobNumberNotFoundTaskDlg", resourceCulture);
            }
        }

        internal static string JobCostJobNumberNotFoundTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("JobCostJobNumberNotFoundTaskDlg_Content", resourceCulture);
            }
        }

        internal static string JobCostJobNumberNotFoundTaskDlg_ExpandedInfo
        {
            get
            {
                return ResourceManager.GetString("JobCostJobNumberNotFoundTaskDlg_ExpandedInfo", resourceCulture);
            }
        }

        internal static string JobCostJobNumberNotFoundTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("JobCostJobNumberNotFoundTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string JobCostLogonCanceledTaskDlg
        {
            get
            {
                return ResourceManager.GetString("JobCostLogonCanceledTaskDlg", resourceCulture);
            }
        }

        internal static string JobCostLogonCanceledTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("JobCostLogonCanceledTaskDlg_Content", resourceCulture);
            }
        }

        internal static string JobCostLogonCanceledTaskDlg_ExpandedInfo
        {
            get
            {
                return ResourceManager.GetString("JobCostLogonCanceledTaskDlg_ExpandedInfo", resourceCulture);
            }
        }

        internal static string JobCostLogonCanceledTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("JobCostLogonCanceledTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string JobCostSystemUnknown
        {
            get
            {
                return ResourceManager.GetString("JobCostSystemUnknown", resourceCulture);
            }
        }

        internal static string JobCostValidationErrorTaskDlg
        {
            get
            {
                return ResourceManager.GetString("JobCostValidationErrorTaskDlg", resourceCulture);
            }
        }

        internal static string JobCostValidationErrorTaskDlg_Content_InvalidFormat
        {
            get
            {
                return ResourceManager.GetString("JobCostValidationErrorTaskDlg_Content_InvalidFormat", resourceCulture);
            }
        }

        internal static string JobCostValidationErrorTaskDlg_Content_NotFound
        {
            get
            {
                return ResourceManager.GetString("JobCostValidationErrorTaskDlg_Content_NotFound", resourceCulture);
            }
        }

        internal static string JobCostValidationErrorTaskDlg_Content_ValidationError
        {
            get
            {
                return ResourceManager.GetString("JobCostValidationErrorTaskDlg_Content_ValidationError", resourceCulture);
            }
        }

        internal static string JobCostValidationErrorTaskDlg_ExpandedInfo
        {
            get
            {
                return ResourceManager.GetString("JobCostValidationErrorTaskDlg_ExpandedInfo", resourceCulture);
            }
        }

        internal static string JobCostValidationErrorTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("JobCostValidationErrorTaskDlg_MainInstruction", resourceCulture);
            }
        }
    }
}
