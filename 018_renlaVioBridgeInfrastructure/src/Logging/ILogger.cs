/*
 * Defines a logging contract where each message carries a category and a priority, or is passed as
 * plain text or an exception.
 */
namespace renlaVio.Bridge.Infrastructure.Logging
{
    public enum Category
    {
        Exception,
        Warning,
        Information
    }

    public enum Priority
    {
        High,
        Medium,
        Low
    }

    public interface ILogger
    {
        void Log(string message, Category category, Priority priority);
        void Log(string message);
        void LogError(System.Exception ex);
    }
}
