/*
 * Top offset, height and width as doubles, stored without checks.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ReviewItemListingPosition
    {
        public double Top { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }
    }
}
