// Stand-in for EtkoFWHLib, the maker's framework helper library (not in the tree): the HTML error page format.
namespace renlaVio.Common
{
    public static class EtkoFWHLib
    {
        /// <summary>
        /// Composite format with one placeholder, {0}, for the error text.
        /// </summary>
        public static string HtmlErrorFormat()
        {
            return "<html><head><title>Error</title></head><body><p>{0}</p></body></html>";
        }
    }
}
