/*
 * Late-bound IDispatch view of the ADSI name translation object, which converts a directory name
 * between formats. Init or InitEx binds it, Set or SetEx supplies a name, and Get or GetEx reads
 * that name in another format. Calls are routed by DispId, not by declaration order.
 */
#region Using directives

using System.Runtime.InteropServices;

#endregion

namespace DorriVia.Windows.Forms.ActiveDirectoryObjectPicker;

[Guid("B1B272A3-3625-11D1-A3A4-00C04FB950DC")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
internal interface IADsNameTranslate
{
  [DispId(1)]
  int ChaseReferral { set; }

  [DispId(5)]
  string Get(int lnFormatType);

  [DispId(7)]
  object GetEx(int lnFormatType);

  [DispId(2)]
  void Init(int lnSetType, string bstrADsPath);

  [DispId(3)]
  void InitEx(int lnSetType, string bstrADsPath, string bstrUserID, string bstrDomain, string bstrPassword);

  [DispId(4)]
  void Set(int lnSetType, string bstrADsPath);

  [DispId(6)]
  void SetEx(int lnFormatType, object pVar);
}
