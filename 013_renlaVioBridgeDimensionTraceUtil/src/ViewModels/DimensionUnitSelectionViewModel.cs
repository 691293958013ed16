/*
 * Defines a view model, exported through MEF with a non-shared policy so each import gets a new
 * instance, that pairs with the unit selection view and holds a takeoff unit string; the message
 * service and logger are fetched from the service locator helper when it is constructed.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;
using renlaVio.Bridge.Common;
using System.Windows;
using renlaVio.Bridge.UILib;
using System.Runtime.CompilerServices;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    [Export(typeof(DimensionUnitSelectionViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DimensionUnitSelectionViewModel : ViewModelBase<IDimensionUnitSelectionView>
    {
        private readonly System.Waf.Applications.Services.IMessageService _messageService;
        private readonly ILogger _logger;
        /// <summary>
        /// Static, so the value is shared by every instance and outlives any one dialog, unlike
        /// DimensionTakeoffUnit below.
        /// </summary>
        public static string LastUsedDimensionTakeoffUnit { get; set; }

        [ImportingConstructor]
        public DimensionUnitSelectionViewModel(IDimensionUnitSelectionView view) : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _logger = ServiceLocatorHelper.Instance.Logger;            
        }

        public string DimensionTakeoffUnit { get; internal set; }
    }
}
