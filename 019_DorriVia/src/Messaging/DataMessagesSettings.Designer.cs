using System.Configuration;
using System.Diagnostics;

namespace DorriVia.Messaging
{
  [System.Configuration.SettingsProvider(typeof(DataMessagesSettingsCustomProvider))]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
  internal sealed class DataMessagesSettings : global::System.Configuration.ApplicationSettingsBase
  {
    private static DataMessagesSettings defaultInstance = ((DataMessagesSettings)(global::System.Configuration.SettingsBase.Synchronized(new DataMessagesSettings())));

    /// <summary>Gets the default instance of the <see cref="DataMessagesSettings" />.</summary>
    /// <returns>The default instance.</returns>
    public static DataMessagesSettings Default
    {
      get
      {
        return defaultInstance;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DoNotAskJobCostInterfaceExceptionTaskDialog
    {
      get
      {
        return ((bool)(this["DoNotAskJobCostInterfaceExceptionTaskDialog"]));
      }
      set
      {
        this["DoNotAskJobCostInterfaceExceptionTaskDialog"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DoNotAskEstimateInUseTaskDialog
    {
      get
      {
        return ((bool)(this["DoNotAskEstimateInUseTaskDialog"]));
      }
      set
      {
        this["DoNotAskEstimateInUseTaskDialog"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DoNotAskAddressBookNotSpecifiedTaskDialog
    {
      get
      {
        return ((bool)(this["DoNotAskAddressBookNotSpecifiedTaskDialog"]));
      }
      set
      {
        this["DoNotAskAddressBookNotSpecifiedTaskDialog"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DoNotAskJobCostJobNumberNotFoundTaskDialog
    {
      get
      {
        return ((bool)(this["DoNotAskJobCostJobNumberNotFoundTaskDialog"]));
      }
      set
      {
        this["DoNotAskJobCostJobNumberNotFoundTaskDialog"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DoNotAskEstimateEditSuccessfulTaskDialog
    {
      get
      {
        return ((bool)(this["DoNotAskEstimateEditSuccessfulTaskDialog"]));
      }
      set
      {
        this["DoNotAskEstimateEditSuccessfulTaskDialog"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DoNotAskAddressBookInfoNotFoundTaskDialog
    {
      get
      {
        return ((bool)(this["DoNotAskAddressBookInfoNotFoundTaskDialog"]));
      }
      set
      {
        this["DoNotAskAddressBookInfoNotFoundTaskDialog"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DoNotAskDeleteDataSourceSuccessfulTaskDialog
    {
      get
      {
        return ((bool)(this["DoNotAskDeleteDataSourceSuccessfulTaskDialog"]));
      }
      set
      {
        this["DoNotAskDeleteDataSourceSuccessfulTaskDialog"] = value;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DoNotAskJobCostExtensionLoadFailureTaskDialog
    {
      get
      {
        return ((bool)(this["DoNotAskJobCostExtensionLoadFailureTaskDialog"]));
      }
      set
      {
        this["DoNotAskJobCostExtensionLoadFailureTaskDialog"] = value;
      }
    }
  }
}
