/*
 * Maps between single-character sequence strings and their zero-based positions in a fixed
 * 40-entry list. Both dictionaries are built once at type initialization.
 */
using System.Collections.Generic;

namespace DorriVia.Algorithms
{
    internal static class WbsHelper
    {
        private static readonly IDictionary<string, int> SequenceToIndexMap = CreateSequenceToIndexMap();
        private static readonly IDictionary<int, string> IndexToSequenceMap = CreateIndexToSequenceMap();

        /// <summary>
        /// As a property rather than a field, it is available to the field initializers above, and
        /// it returns a new array each time. Entries must stay unique, since a duplicate makes Add
        /// throw during type initialization.
        /// </summary>
        private static IList<string> Sequences =>
            new[]
                {
                    "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "r", "s", "u", "v",
                    "w", "x", "y", "{", "|", "}", "~", "1", "2", "3", "4", "5", "6", "7", "8", "9", ":", ";", "<", "="
                };

        /// <summary>
        /// The lookup is case-sensitive: "a" gives 0, "w" 20, "1" 27 and "=" 39. An empty, null or
        /// unlisted string gives -1.
        /// </summary>
        internal static int ComputeIndexFromSequence(string sequence)
        {
            if (string.IsNullOrEmpty(sequence))
            {
                return -1;
            }

            if (!SequenceToIndexMap.TryGetValue(sequence, out int index))
            {
                index = -1;
            }

            return index;
        }

        /// <summary>
        /// This is the inverse; an index outside 0 to 39 gives an empty string.
        /// </summary>
        internal static string ComputeSequenceFromIndex(int index)
        {
            if (!IndexToSequenceMap.TryGetValue(index, out string sequence))
            {
                sequence = string.Empty;
            }

            return sequence;
        }

        private static IDictionary<int, string> CreateIndexToSequenceMap()
        {
            IList<string> sequences = Sequences;
            var indexToSequenceMap = new Dictionary<int, string>(sequences.Count);

            for (int i = 0; i < sequences.Count; i++)
            {
                indexToSequenceMap.Add(i, sequences[i]);
            }

            return indexToSequenceMap;
        }

        private static IDictionary<string, int> CreateSequenceToIndexMap()
        {
            IList<string> sequences = Sequences;
            var sequenceToIndexMap = new Dictionary<string, int>(sequences.Count);

            for (int i = 0; i < sequences.Count; i++)
            {
                sequenceToIndexMap.Add(sequences[i], i);
            }

            return sequenceToIndexMap;
        }
    }
}
