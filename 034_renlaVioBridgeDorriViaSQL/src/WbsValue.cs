/*
 * One value of a WbsCode: an id and its description.
 */
namespace renlaVio.Bridge.DorriVia.SQL
{
    public class WbsValue
    {
        public string Id { get; set; }
        public string Description { get; set; }
    }
}
