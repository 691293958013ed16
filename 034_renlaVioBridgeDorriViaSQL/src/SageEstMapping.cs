/*
 * Abstract base that adds a Register hook to EstMapping and passes id and description to its
 * constructor.
 */
using renlaVio.Bridge.EstimatingInterface;
namespace renlaVio.Bridge.DorriVia.SQL
{
    public abstract class SageEstMapping:EstMapping
    {
        public abstract bool Register();
        protected SageEstMapping(string id, string description) : base(id, description)
        {
        }
    }
}
