namespace DorriVia.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\SQL2014E_EST201;Initial Catalog=AddressBookDb;Integrated Se" +
            "curity=True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string AddressBookDbConnectionString {
            get {
                return ((string)(this["AddressBookDbConnectionString"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\SQL2014E_EST201;Initial Catalog=StandardDb;Integrated Secu" +
            "rity=True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string StandardDbConnectionString {
            get {
                return ((string)(this["StandardDbConnectionString"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\SQL2014E_EST201;Initial Catalog=EstimateDb;Integrated Secu" +
            "rity=True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string EstimateDbConnectionString {
            get {
                return ((string)(this["EstimateDbConnectionString"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20121;Initial Catalog=EstimateDb;Integrated Security=" +
            "True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string EstimateDbConnectionString1 {
            get {
                return ((string)(this["EstimateDbConnectionString1"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20121;Initial Catalog=AddressBookDb;Integrated Securit" +
            "y=True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string AddressBookDbConnectionString1 {
            get {
                return ((string)(this["AddressBookDbConnectionString1"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20121;Initial Catalog=StandardDb;Integrated Security=T" +
            "rue")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string StandardDbConnectionString1 {
            get {
                return ((string)(this["StandardDbConnectionString1"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20193;Initial Catalog=EstimateDb;Integrated Security=" +
            "True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string EstimateDbConnectionString2 {
            get {
                return ((string)(this["EstimateDbConnectionString2"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20193;Initial Catalog=StandardDb;Integrated Security=T" +
            "rue")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string StandardDbConnectionString2 {
            get {
                return ((string)(this["StandardDbConnectionString2"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20191;Initial Catalog=Estimating;Integrated Security=T" +
            "rue")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string EstimatingConnectionString {
            get {
                return ((string)(this["EstimatingConnectionString"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20142;Initial Catalog=EstimateDb;Integrated Security=" +
            "True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string EstimateDbConnectionString3 {
            get {
                return ((string)(this["EstimateDbConnectionString3"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20142;Initial Catalog=StandardDb;Integrated Security=T" +
            "rue")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string StandardDbConnectionString3 {
            get {
                return ((string)(this["StandardDbConnectionString3"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=dbhost.example\\SQL20142;Initial Catalog=EstimateDb;Integrated Security=" +
            "True;TrustServerCertificate=True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string EstimateDbConnectionString4 {
            get {
                return ((string)(this["EstimateDbConnectionString4"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost\\sql20142;Initial Catalog=AddressBookDB;Integrated Securit" +
            "y=True;TrustServerCertificate=True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string AddressBookDBConnectionString2 {
            get {
                return ((string)(this["AddressBookDBConnectionString2"]));
            }
        }
    }
}
