using System.Diagnostics.CodeAnalysis;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Specifies the results of the validation of job cost interface data.
    /// </summary>
    public class ValidationResult
    {
	    /// <summary>
	    /// Gets or sets a value indicating whether the validation succeeded.
	    /// </summary>
	    public bool Succeeded { get; set; }

	    /// <summary>
	    /// Gets or sets the message.
	    /// </summary>
	    /// <value>The message.</value>
	    // ReSharper disable once UnusedAutoPropertyAccessor.Global
	    public string Message { get; set; }
    }
}
