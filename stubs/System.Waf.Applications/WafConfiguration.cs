// Stand-in for WAF's System.Waf.WafConfiguration (the product's WAF fork): the debug switch the Bridge sets at start.
namespace System.Waf
{
    public static class WafConfiguration
    {
        public static bool Debug { get; set; }
    }
}
