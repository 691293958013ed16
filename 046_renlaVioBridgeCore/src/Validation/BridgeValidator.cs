/*
 * Validates a bridge model: its name must be non-empty, and when auto backup is on, the backup
 * folder path must be non-empty too, each failure using its own resource message.
 */
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;
using FluentValidation;

namespace renlaVio.Bridge.Core.Validation
{
    public class BridgeValidator : AbstractValidator<Model.Bridge>
    {
        public BridgeValidator()
        {
            RuleFor(bridge => bridge.Name).NotEmpty().WithMessage(Messages.W003);

            // The folder rule runs only when AutoBackupEnabled is true; with it off, an empty path
            // is accepted.
            When(bridge => bridge.AutoBackupEnabled.Equals(true),
                ()=>RuleFor(bridge => bridge.BackupFolderPath).NotEmpty().WithMessage(Messages.W006));
        }
    }
}
