/*
 * Defines license product records and a static catalog of them, built once on first use of the
 * manager. The static constructor asks a service-located engine factory for its active estimating
 * engines and builds the Sage product's full description from them. It then fills a fixed
 * three-entry collection, which the two lookup methods search by product number or by
 * abbreviation.
 */
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Common;
using CommonServiceLocator;

namespace renlaVio.Bridge.Core.License
{
    public class SbProduct
    {
        public short ProductNumber { get; set; }
        public SbProductType ProductType { get; set; }
        public string Description { get; set; }
        public string FullDescription { get; set; }
        public string Abbreviation { get; set; }
        public string EncodeKey { get; set; }
    }

    public static class SbProductManager
    {
        /// <summary>
        /// Filled by the static constructor; readonly stops reassignment only, so callers can still
        /// add or remove entries.
        /// </summary>
        public static readonly Collection<SbProduct> Products;
        public const string None = "None";
        public const string SBSage = "SBSage";
        public static string BridgeNW = "BridgeNW";
        static SbProductManager()
        {
            string fullDescription = "";
            IEstimatingEngineFactory engineFactory = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>();

            // With no factory, the full description stays empty and the catalog is still built.
            if (engineFactory != null)
            {
                var estimatingSystemDto = engineFactory.GetAllEstimatingEngines().Where(item => item.IsActive).ToList();

                for (int i = 0; i < estimatingSystemDto.Count; i++)
                {
                    var estimateContext = engineFactory.GetEstimatingEngine(estimatingSystemDto[i].Id);
                    // Each active engine adds one "Bridge for <display name>" line ending in a
                    // newline, so two active engines give two lines.
                    fullDescription += string.Format("{0} {1}", "Bridge for", estimateContext.GetApplicationDisplayName(true)) + System.Environment.NewLine;
                }
            }

            Products = new Collection<SbProduct>
            {
                new SbProduct
                {
                    ProductNumber = 0,
                    Abbreviation = None
                },
                new SbProduct
                {
                    ProductNumber = 1,
                    Abbreviation = SBSage,
                    Description = "Bridge for Sage",
                    FullDescription = fullDescription,
                    EncodeKey = "<SAGE_PRODUCT_ENCODE_KEY>",
                    ProductType = SbProductType.CoreLicense
                },
                new SbProduct
                {
                    ProductNumber = 2,
                    Abbreviation = BridgeNW,
                    Description = "Bridge Navisworks Addon",
                    EncodeKey = "<NAVISWORKS_PRODUCT_ENCODE_KEY>",
                    ProductType = SbProductType.TkoInterfaceLicense
                }
            };
        }

        public static SbProduct GetProduct(int productNumber)
        {
            // First throws InvalidOperationException when nothing matches, for example
            // GetProduct(3) with entries 0 to 2.
            return Products.First(item => item.ProductNumber == productNumber);
        }

        public static SbProduct GetProduct(string abbreviation)
        {
            // "Naviswork" is looked up as BridgeNW; the match is ordinal and case-sensitive, and
            // returns null when no entry matches.
            if (abbreviation == "Naviswork")
            {
                abbreviation = "BridgeNW";
            }
            return Products.FirstOrDefault(item => string.Equals(item.Abbreviation, abbreviation));
        }
    }
}
