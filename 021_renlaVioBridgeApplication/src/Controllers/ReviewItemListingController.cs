/*
 * Gets the review item listing view model from the service locator when the controller is built
 * and gives its View to the shell service, so the shell can show the listing.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using CommonServiceLocator;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.ViewModels;

namespace renlaVio.Bridge.Application.Controllers
{
    /// <summary>
    /// Shared creation makes MEF build one controller per container, so this wiring runs once.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ReviewItemListingController : Controller
    {
        private readonly ReviewItemListingViewModel _reviewItemListingViewModel;
        private readonly IShellService _shellService;

        [ImportingConstructor]
        public ReviewItemListingController(IShellService shellService)
        {
            _shellService = shellService;
            _reviewItemListingViewModel = ServiceLocator.Current.GetInstance<ReviewItemListingViewModel>();
            _shellService.ReviewItemListingView = _reviewItemListingViewModel.View;
        }
    }
}
