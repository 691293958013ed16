/*
 * Carries the scan results of one JobCostFormatter.FormatCode call: character count, typed
 * separators, and flags for short sections, spaces and all-digit input. A new instance is needed
 * for each code, because ParseGoldInput only adds to these counts.
 */
namespace DorriVia.JobCost
{
    internal sealed class ParseInfo
    {
        internal const int MAX_SIZE = 5;

        /// <summary>
        /// Indexed by section, up to five. For sections of lengths 2 and 3 with '-', the input
        /// AB-12 gives lengths 2 and 2, one zero to add, and ShiftSeparators set.
        /// </summary>
        internal int[] SectionLength { get; set; } = new int[MAX_SIZE];

        internal int[] AddZeroes { get; set; } = new int[MAX_SIZE - 1];

        internal ParseInfo()
        {
            for (int index = 0; index < MAX_SIZE; index++)
            {
                SectionLength[index] = 0;
            }

            for (int index = 0; index < (MAX_SIZE - 1); index++)
            {
                AddZeroes[index] = 0;
            }
        }

        internal int Length { get; set; }

        internal int HasSeparators { get; set; }

        internal bool ShiftSeparators
        {
            get
            {
                return m_ShiftSeparators;
            }

            set
            {
                m_ShiftSeparators = value;
            }
        }
        internal bool m_ShiftSeparators = false;

        internal bool HasEmbeddedSpace
        {
            get
            {
                return m_HasEmbeddedSpace;
            }

            set
            {
                m_HasEmbeddedSpace = value;
            }
        }
        internal bool m_HasEmbeddedSpace = false;

        internal bool IsAllNumeric
        {
            get
            {
                return m_IsAllNumeric;
            }

            set
            {
                m_IsAllNumeric = value;
            }
        }
        internal bool m_IsAllNumeric = false;
    }
}
