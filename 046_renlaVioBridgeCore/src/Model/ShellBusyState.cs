/*
 * Busy flag, status text and a decimal progress value, with no notification or range checks.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ShellBusyState
    {
        public bool IsBusy { get; set; }
        
        public string StatusText { get; set; }

        public decimal ProgressValue { get; set; }

    }
}
