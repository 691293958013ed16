namespace renlaVio.Bridge.DorriVia.SQL
{
    using renlaVio.Bridge.EstimatingInterface;
    using Properties;

    using FluentValidation;

    /// <summary>
    /// The one time item validator.
    /// </summary>
    public class OneTimeItemValidator : AbstractValidator<OneTimeItemDto>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OneTimeItemValidator"/> class.
        /// </summary>
        public OneTimeItemValidator()
        {
            // Phase, Description and Unit must each be non-empty; Quantity and the cost type flags
            // are not checked.
            RuleFor(oneTimeItem => oneTimeItem.Phase)
                .NotEmpty().WithMessage(Messages.E007);

            RuleFor(oneTimeItem => oneTimeItem.Description)
                .NotEmpty().WithMessage(Messages.E001);

            // For Unit, NotEmpty fails only when no item is selected.
            RuleFor(oneTimeItem => oneTimeItem.Unit)
                .NotEmpty().WithMessage(Messages.E002);
        }
        #endregion
    }
}
