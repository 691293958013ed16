/*
 * Observable collection of interview lines that keeps the base collection's read-only and null
 * rules.
 */
namespace DorriVia.Takeoff
{
    public sealed class ModelInterviewLineCollection : ModelInterviewObjectCollection<ModelInterviewLine>
    {
    }
}
