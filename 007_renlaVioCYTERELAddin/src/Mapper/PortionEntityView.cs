using renlaVio.Shared.Utils;

namespace renlaVio.CYTEREL.Addin.Mapper
{
    /// <summary>
    /// One part of a composed description: its type, its place in the description and its value.
    /// </summary>
    public class PortionEntityView
    {
        public DescriptionPortionType PortionType { get; set; }
        public int Position { get; set; }
        public string Value { get; set; }
    }
}
