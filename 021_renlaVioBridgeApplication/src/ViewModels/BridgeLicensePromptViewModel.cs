/*
 * Holds the user's choice in the BRIDGE license prompt between a BRIDGE license and an MPL one.
 * SelectBridge and SelectMPL set the two read-only flags so that at most one is true. Both flags
 * stay false until either method is called, and DisplayValidationError shows an OK-only warning
 * asking the user to pick an option.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Services;


namespace renlaVio.Bridge.Application.ViewModels
{
  [PartCreationPolicy(CreationPolicy.NonShared)]
  [Export(typeof(BridgeLicensePromptViewModel))]
  public class BridgeLicensePromptViewModel : ViewModelBase<IBridgeLicensePrompt>
  {
    private bool _bridgeSelected;
    private bool _mplSelected;
    private readonly IMessageService _messageService;

    public bool BridgeSelected => _bridgeSelected;

    public bool MPLSelected => _mplSelected;

    [ImportingConstructor]
    public BridgeLicensePromptViewModel(IBridgeLicensePrompt view)
      : base(view)
    {
      _messageService = ServiceLocatorHelper.Instance.MessageService;
    }

    public void SelectMPL()
    {
      _mplSelected = true;
      _bridgeSelected = false;
    }

    public void SelectBridge()
    {
      _mplSelected = false;
      _bridgeSelected = true;
    }

    public void DisplayValidationError()
    {
      _messageService.ShowWarning(this, "Please select one of the options to install BRIDGE license and click OK to continue.", "Warning", false, "", MessageBoxButton.OK, false, true);
    }
  }
}
