using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System.Collections.ObjectModel;
using System.Linq;

namespace renlaVio.Bridge.DimensionTraceUtility.Core
{
    /// <summary>
    /// Defines some useful general extension methods
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Keeps only fields that are editable, droppable and not quantities. Order copies the
        /// schema Index, so results follow schema position. An empty schema gives an empty
        /// collection.
        /// </summary>
        public static Collection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.HistoryVariable> GetItemVariableCollection(this EstResSchema itemDetailSchema)
        {
            var itemVariableCollection = new Collection<HistoryVariable>();

            // Ignore standard columns
            foreach (var field in itemDetailSchema
                .Where(s =>
                    !s.IsReadOnly &&
                    s.IsDropAllowed &&
                    s.KnownFieldType != KnownFieldType.Quantity))
            {
                itemVariableCollection.Add(
                    new HistoryVariable()
                    {
                        VariableName = field.Name,
                        Order = field.Index
                    });
            }
            return itemVariableCollection;
        }
        /// <summary>
        /// Sanitizes a string that needs to be truncated
        /// </summary>
        /// <param name="value">The string needed to be truncated</param>
        /// <param name="maxLength">The max length needed for truncation</param>
        /// <returns>The string truncated</returns>
        public static string Truncate(this string value, int maxLength)
        {
            // Null and empty strings are returned unchanged.
            if (string.IsNullOrEmpty(value)) return value;
            // A negative maxLength makes Substring throw ArgumentOutOfRangeException.
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// This method can be applied to any function - the function defines
        /// the structure of the method (the parameters)
        /// </summary>
        public static System.Action<T> Debounce<T>(this System.Action<T> action, int milliseconds = 300)
        {
            var lastCToken = default(System.Threading.CancellationTokenSource);

            // Each returned delegate keeps its own last token. A call cancels the pending one, so
            // only the last call in a burst runs. For example, with 300 ms, calls at 0, 100 and
            // 200 ms run once, at about 500 ms. The action runs on a thread-pool thread.
            return arg =>
            {
                lastCToken?.Cancel();
                // Dispose errors are swallowed so a new token is always created.
                try { lastCToken?.Dispose(); } catch { }
                var cToken = lastCToken = new System.Threading.CancellationTokenSource();

                System.Threading.Tasks.Task
                  .Delay(milliseconds)
                  .ContinueWith(task =>
                  {
                      action(arg);
                  }, cToken.Token);
            };
        }
    }
}
