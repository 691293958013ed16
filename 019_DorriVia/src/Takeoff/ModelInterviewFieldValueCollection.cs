/*
 * Observable collection of field values that keeps the base collection's read-only and null rules.
 */
namespace DorriVia.Takeoff
{
    public sealed class ModelInterviewFieldValueCollection : ModelInterviewObjectCollection<ModelInterviewFieldValue>
    {
    }
}
