/*
 * Carries a product abbreviation, its maintenance expiration date, and an uninstall date that may
 * be absent.
 */
using System;

namespace renlaVio.Bridge.Core.License
{
    public class GetMaintainenceExpirationDateResponse
    {
        public string ProductAbbreviation { get; set; }
        public DateTime MaintainenceExpirationDate { get; set; }
        public DateTime? UnInstallDate { get; set; }
    }
}
