/*
 * Requires a desktop shortcut description only when the configuration asks for a desktop shortcut;
 * otherwise the description is not checked at all.
 */
using renlaVio.Bridge.Core.Model;
using FluentValidation;
using renlaVio.Bridge.Common.Properties;

namespace renlaVio.Bridge.Core.Validation
{
    public class ConcurrentLicenseConfigurationValidator : AbstractValidator<ConcurrentLicenseConfigurationDto>
    {
        public ConcurrentLicenseConfigurationValidator()
        {
            When(concurrentLicense => concurrentLicense.CreateADesktopShortcut.Equals(true),
                ()=>RuleFor(concurrentLicense => concurrentLicense.DesktopShortcutDescription).NotEmpty().WithMessage(Messages.W055));
        }
    }
}
