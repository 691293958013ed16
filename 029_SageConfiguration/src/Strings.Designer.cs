#pragma warning disable

namespace Sage.Configuration
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sage.Configuration.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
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

        internal static string AddSupplementaryResolveDirectoryNullOrEmptyArgument
        {
            get
            {
                return ResourceManager.GetString("AddSupplementaryResolveDirectoryNullOrEmptyArgument", resourceCulture);
            }
        }

        internal static string DirectoryLocationNotFoundErrorFormat
        {
            get
            {
                return ResourceManager.GetString("DirectoryLocationNotFoundErrorFormat", resourceCulture);
            }
        }

        internal static string DirectoryParameter
        {
            get
            {
                return ResourceManager.GetString("DirectoryParameter", resourceCulture);
            }
        }

        internal static string EstimatingFolderName
        {
            get
            {
                return ResourceManager.GetString("EstimatingFolderName", resourceCulture);
            }
        }

        internal static string EstimatingVersionedFolderName
        {
            get
            {
                return ResourceManager.GetString("EstimatingVersionedFolderName", resourceCulture);
            }
        }

        internal static string LibraryRedirectSchemaErrorFormat
        {
            get
            {
                return ResourceManager.GetString("LibraryRedirectSchemaErrorFormat", resourceCulture);
            }
        }

        internal static string LocationAttribute
        {
            get
            {
                return ResourceManager.GetString("LocationAttribute", resourceCulture);
            }
        }

        internal static string SageFolderName
        {
            get
            {
                return ResourceManager.GetString("SageFolderName", resourceCulture);
            }
        }
    }
}
