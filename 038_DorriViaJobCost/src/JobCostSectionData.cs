/*
 * One section of a formatted code, holding a length and a separator character; the one-argument
 * constructor stores '\0' as the separator.
 */
namespace DorriVia.JobCost
{
    public sealed class JobCostSectionData
    {
        public JobCostSectionData(int length, char separator)
        {
            this.Length = length;
            this.Separator = separator;
        }

        public JobCostSectionData(int length)
        {
            this.Length = length;
            this.Separator = '\0';
        }

        public int Length { get; set; }
        public char Separator { get; set; }
    }
}
