namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Specifies the IValidateSetupDataInterface interface, used by extensions that can validate their job cost
    /// setup data.
    /// </summary>
    public interface IValidateSetupDataInterface
    {
        /// <summary>
        /// Allows the extension to check that the setup data (job cost specific options) are valid
        /// </summary>
        /// <param name="setupData">The setup data object used in all job cost export extensions.</param>
        /// <returns>The result of the validation.</returns>
        ValidationResult ValidateSetupData(JobCostSetupData setupData);
    }
}
