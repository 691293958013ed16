/*
 * Calls the license server for a site, named by site id plus either a site GUID or an installation
 * password. Concurrent licenses are checked out, renewed asynchronously and checked in all
 * together, and an installed license can be installed, uninstalled, given a user name or queried
 * for its maintenance expiry. Most calls return an integer code and hand details back through out
 * parameters, alongside an Error string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace renlaVio.Bridge.Core.License
{
    public interface ILicenseServerAgent
    {
        string Error { get; }
        bool ConcurrentCheckInAll(string siteId, string siteGuid);
        int ConcurrentCheckOut(string siteId, string siteGuid, ICollection<string> passwordCollection, double passwordExpirationDuration, string user, out string error);
        Task<bool> ConcurrentRenewAll(string siteId, string siteGuid, double passwordExpirationDuration);
        int GetMaintainenceExpirationDate(string siteId, string installationPassword, out GetMaintainenceExpirationDateResponse maintainenceExpirationDateResponse);
        string GetStatusReportUrl(ICollection<string> passwordCollection, int bias);
        int InstallLicense(string siteId, string installationPassword, string user, out InstallLicenseResponse installLicenseResponse);
        int UpdateUserName(string siteId, string installationPassword, string user);
        int UnInstallLicense(string siteId, string installationPassword, out DateTime? unInstallDate);
    }
}
