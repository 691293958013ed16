/*
 * Requires both the password and the user name of a license entry to be non-empty, reporting each
 * missing one with its own resource message.
 */
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;
using FluentValidation;

namespace renlaVio.Bridge.Core.Validation
{
    public class LicenseInfoValidator : AbstractValidator<LicenseInfoDto>
    {
        public LicenseInfoValidator()
        {
            RuleFor(license => license.Password).NotEmpty().WithMessage(Messages.W050);
            RuleFor(license => license.UserName).NotEmpty().WithMessage(Messages.W051);
        }
    }
}
