// Stand-in for the product's WAF fork's System.Waf.Applications.IActiveAware: an object that knows whether it is the active one.
namespace System.Waf.Applications
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }
        event EventHandler IsActiveChanged;
    }
}
