/*
 * Pairs an assignment history record with a flag saying whether it has an error.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Application.ViewModels
{
    public class ErrorAssignment
    {
        public bool HasError { get; set; }
        public AssignmentHistory AssignmentHistory { get; set; }
    }
}
