// Stand-in for WAF's System.Waf.Applications.Controller (the product's WAF fork): base class of the application controllers.
namespace System.Waf.Applications
{
    public abstract class Controller
    {
    }
}
