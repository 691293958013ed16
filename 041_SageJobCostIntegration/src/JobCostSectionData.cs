/*
 * Describes one section of a segmented code by its length and a separator character.
 */
namespace Sage.JobCostIntegration
{
    public class JobCostSectionData
    {
        public JobCostSectionData(int length, char separator)
        {
            this.Length = length;
            this.Separator = separator;
        }

        /// <summary>
        /// Without a separator argument, Separator keeps the default char value '\0'.
        /// </summary>
        public JobCostSectionData(int length)
        {
            this.Length = length;
        }

        public int Length { get; set; }

        public char Separator { get; set; }
    }
}
