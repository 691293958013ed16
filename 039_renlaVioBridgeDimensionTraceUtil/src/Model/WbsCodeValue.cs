/*
 * DescriptionDisplayValue gives Name alone when Description is null or empty, otherwise joins
 * them: Name "01" with Description "Site" shows "01-Site".
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class WbsCodeValue
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string DescriptionDisplayValue
        {
            get
            {
                if (string.IsNullOrEmpty(Description))
                {
                    return Name;
                }

                return string.Format("{0}-{1}", Name, Description);
            }
        }
    }
}
