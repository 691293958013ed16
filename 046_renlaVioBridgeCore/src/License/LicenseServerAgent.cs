/*
 * Wraps the license server's HTTP scripts. Each method checks its arguments, formats a query onto
 * one of two base addresses and reads the reply through a DataStream. A reply counts as success
 * when its character at index 9 is '1'; UpdateUserName instead tests the first character. Failure
 * paths log the problem and copy the DataStream's error text into the shared Error property.
 * ConcurrentCheckOut starts ConcurrentRenewAll after a successful checkout, while
 * GetStatusReportUrl only builds an address and sends nothing. MEF exports a single shared
 * instance, so every importer reads the same Error value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Common.Http;

namespace renlaVio.Bridge.Core.License
{
    #region Using directives
    #endregion

    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ILicenseServerAgent))]
    public class LicenseServerAgent : ILicenseServerAgent
    {
        #region DECLARATIONS

        /// <summary>
        /// Receives failed addresses, partial replies and error text from every request method.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Base for the check-in, checkout, renew, maintenance, install and uninstall scripts;
        /// LicenseUrl is used only by the name change and the status report address.
        /// </summary>
        private const string ServerUrl =  "https://licensing.example/Bridge/";
        private const string LicenseUrl = "https://licensing.example/License/";

        #endregion //DECLARATIONS

        #region CONSTRUCTORS

        [ImportingConstructor]
        public LicenseServerAgent(ILogger logger)
        {
            _logger = logger;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Assigned only on paths that do not return success, so after a successful call it can
        /// still hold text from an earlier failure; an empty value means the DataStream gave no
        /// error text.
        /// </summary>
        public string Error { get; private set; }

        #endregion //PROPERTIES

        #region METHODS

        /// <summary>
        /// Checks in every concurrent license held for the site and guid pair. Returns true only
        /// when the reply is longer than ten characters and its character at index 9 is '1'.
        /// </summary>
        public bool ConcurrentCheckInAll(string siteId, string siteGuid)
        {
            if (siteId == null) throw new ArgumentNullException("siteId");
            if (siteGuid == null) throw new ArgumentNullException("siteGuid");

            // The site and guid go into the query without URL encoding, unlike the user names in
            // the checkout, install and rename calls.
            var requestString = "Checkin2.php?site={0}&siteguid={1}";
            requestString = string.Format(requestString, siteId, siteGuid);

            var url = ServerUrl + requestString;
            // The reply is read straight after construction with no separate send call, so
            // building the DataStream performs the request; IgnoreSentinelNotFound is set the same
            // way on every request in this class.
            var dataStream = new DataStream(url)
            {
                IgnoreSentinelNotFound = true
            };
            if (!dataStream.ErrorPending())
            {
                var dataReceived = dataStream.DataReceived;
                // The length test guards the index: a reply of ten characters or fewer counts as a
                // refusal and falls through to the error handling below.
                if (dataReceived.Length > 10 && dataReceived[9] == '1')     // "response: 1"
                    return true;
            }
            else       // timeout
            {
                // Logs the full address, site and guid included, together with whatever partial
                // data arrived.
                _logger.Log(
                    string.Format("OnAppExit Checkin Failed:\n  Url :{0}\n  Resp:{1}\n", url,
                                  dataStream.DataReceived));
            }
            // Reached both on a refusal and on a transport error; a refusal that carries no error
            // text returns false without logging anything.
            Error = dataStream.ErrorMessage();
            if (!string.IsNullOrEmpty(Error))
            {
                _logger.Log(string.Format("Error :{0}\n ", Error));
            }
            return false;
        }

        /// <summary>
        /// Checks out concurrent licenses for the installation ids in passwordCollection, joined
        /// with commas into instid (for example {"A1","B2"} gives instid=A1,B2). Returns 1 on
        /// success and 0 otherwise. The out error is set to empty and never written again; failure
        /// text goes to Error instead.
        /// </summary>
        public int ConcurrentCheckOut(string siteId, string siteGuid, ICollection<string> passwordCollection,
                                      double passwordExpirationDuration, string user, out string error)
        {
            if (siteId == null) throw new ArgumentNullException("siteId");
            if (siteGuid == null) throw new ArgumentNullException("siteGuid");
            if (passwordCollection == null) throw new ArgumentNullException("passwordCollection");
            if (user == null) throw new ArgumentNullException("user");

            error = string.Empty;
            // Encodes the user name so that spaces or ampersands in it cannot split the query
            // string.
            user = System.Web.HttpUtility.UrlEncode(user);
            var requestString = "Checkout2.php?site={0}&user={1}&expire={2}&siteguid={3}&instid={4}";
            requestString = string.Format(
                requestString,
                siteId,
                user,
                passwordExpirationDuration,
                siteGuid,
                string.Join(",", passwordCollection)
                );

            var url = ServerUrl + requestString;
            var dataStream = new DataStream(url)
            {
                IgnoreSentinelNotFound = true
            };
            if (!dataStream.ErrorPending())
            {
                var dataReceived = dataStream.DataReceived;
                // Unlike check-in, a reply of exactly ten characters passes this test as long as
                // index 9 is '1'.
                if (dataReceived.Length > 9 && dataReceived[9] == '1')     // "response: 1"
                {
                    // Starts a renew for the same site with expire value 600; the returned task is
                    // not awaited, so checkout returns 1 without waiting, and the renew outcome
                    // does not change this result.
                    ConcurrentRenewAll(siteId, siteGuid, 600);
                    return 1;
                }
            }
            else       // timeout
            {
                // Logs only the script address, so the user name and installation ids in the query
                // stay out of the log.
                _logger.Log(string.Format("ConcurrentCheckOut Failed:\n  Url :{0}\n  Resp:{1}\n", ServerUrl + "Checkout2.php", dataStream.DataReceived));
            }
            Error = dataStream.ErrorMessage();
            if (!string.IsNullOrEmpty(Error))
            {
                _logger.Log(string.Format("Error :{0}\n ", Error));
            }
            return 0;
        }

        /// <summary>
        /// Renews every concurrent checkout for the site, with a query like the check-in plus an
        /// expire value. The blocking DataStream construction runs inside Task.Run, which keeps the
        /// caller's thread free until the reply arrives; the checks after the await use the same
        /// index-9 rule.
        /// </summary>
        public async Task<bool> ConcurrentRenewAll(string siteId,
                                             string siteGuid,
                                             double passwordExpirationDuration)
        {
            if (siteId == null) throw new ArgumentNullException("siteId");
            var requestString = "CheckRenew2.php?site={0}&siteguid={1}&expire={2}";
            requestString = string.Format(
                requestString,
                siteId,
                siteGuid,
                passwordExpirationDuration);
            var url = ServerUrl + requestString;

            // Assigned inside the lambda; the await ensures it is set before the checks below, and
            // if the constructor throws, the exception surfaces from this task instead.
            DataStream dataStream = null;
            await Task.Run(async () => dataStream = new DataStream(url)
            {
                IgnoreSentinelNotFound = true
            });

            if (!dataStream.ErrorPending())
            {
                var dataReceived = dataStream.DataReceived;
                if (dataReceived.Length > 9 && dataReceived[9] == '1')     // "response: 1"
                    return true;
            }
            else       // timeout
            {
                _logger.Log(
                    string.Format("Concurrent Check Out Renew All Failed:\n  Url :{0}\n  Resp:{1}\n", url,
                                  dataStream.DataReceived));
            }
            Error = dataStream.ErrorMessage();
            if (!string.IsNullOrEmpty(Error))
            {
                _logger.Log(string.Format("Error :{0}\n ", Error));
            }
            return false;
        }

        /// <summary>
        /// Asks the server for the maintenance expiry date, and an optional uninstall date, of one
        /// installation. Returns 1 when the reply parses and 0 otherwise. An expiry date in an
        /// unexpected format throws rather than returning 0.
        /// </summary>
        public int GetMaintainenceExpirationDate(string siteId, string installationPassword, out GetMaintainenceExpirationDateResponse maintainenceExpirationDateResponse)
        {
            if (siteId == null) throw new ArgumentNullException("siteId");
            if (installationPassword == null) throw new ArgumentNullException("installationPassword");

            maintainenceExpirationDateResponse = null;
            var requestString = "MntExpCheck.php?site={0}&instid={1}";
            requestString = string.Format(requestString, siteId, installationPassword);

            var url = ServerUrl + requestString;
            var dataStream = new DataStream(url)
            {
                IgnoreSentinelNotFound = true
            };
            if (!(dataStream.ErrorPending()))
            {
                var dataReceived = dataStream.DataReceived;
                if (dataReceived.Length > 9)
                {
                    // "response: x"
                    if (dataReceived[9] == '1')
                    {
                        // Drops the first ten characters of the reply, leaving only the
                        // semicolon-separated payload.
                        dataReceived = dataReceived.Remove(0, 10);
                        // Created before the fields are validated, so a 0 return after this point
                        // leaves the out parameter holding a partly filled object rather than
                        // null.
                        maintainenceExpirationDateResponse = new GetMaintainenceExpirationDateResponse();
                        var values = dataReceived.Split(';');
                        // Response format:    "PRODUCT_ABV;EXPIRY_DATE;UNINSTALL_DATE" 
                        if (values.Length >= 2)
                        {
                            maintainenceExpirationDateResponse.ProductAbbreviation = values[0];
                            // The helper accepts MMddyyyy or six-character MMddyy text and treats
                            // "0" or "000000" as no date.
                            DateTime? expiryDate;
                            if (
                                LicenseUtils.TryExtractDateFromMMddyyyyFormat(values[1],
                                                                                         out expiryDate))
                            {
                                maintainenceExpirationDateResponse.MaintainenceExpirationDate =
                                    expiryDate.Value;
                            }
                            else
                            {
                                throw new Exception(
                                    string.Format("The date {0} was not in the expected format",
                                                  values[1]));
                            }
                            // The third field is optional; if it is present but unparseable, the
                            // method logs and returns 0 even though the expiry date is already
                            // stored.
                            if (values.Length > 2)
                            {
                                DateTime? uninstallDate;
                                if (
                                    LicenseUtils.TryExtractDateFromMMddyyyyFormat(values[2],
                                                                                             out uninstallDate))
                                {
                                    maintainenceExpirationDateResponse.UnInstallDate = uninstallDate;
                                }
                                else
                                {
                                    _logger.Log("Error parsing maintainence expiry date");
                                    return 0;
                                }
                            }
                            return 1;
                        }
                        else
                        {
                            _logger.Log("invalid response received from server");
                            return 0;
                        }
                    }
                }
            }
            // Reached only on a transport error or a reply not marked '1'; every branch inside the
            // success test returns before this line.
            Error = dataStream.ErrorMessage();
            if (!string.IsNullOrEmpty(Error))
            {
                _logger.Log(string.Format("Error :{0}\n ", Error));
            }
            return 0;
        }


        /// <summary>
        /// Builds the status report address without requesting it: installation ids joined with
        /// commas, plus the bias integer. For example, {"A1","B2"} with bias 60 gives
        /// CheckStatus.php?instid=A1,B2&amp;bias=60 under LicenseUrl.
        /// </summary>
        public string GetStatusReportUrl(ICollection<string> passwordCollection, int bias)
        {
            if (passwordCollection == null) throw new ArgumentNullException("passwordCollection");

            var logUrl = LicenseUrl + string.Format("CheckStatus.php?instid={0}&bias={1}",
                                                    string.Join(",", passwordCollection), bias);
            return logUrl;
        }

        /// <summary>
        /// Registers an installation id for a user and site. On success, the reply after its first
        /// ten characters is RC4-decrypted with the key from LicenseUtils.GetOtherEncodeKey and
        /// must split into exactly five fields: product, site id, concurrent flag, validation flag
        /// and maintenance expiry date. Returns 1 then, and 0 on a refusal, a transport error or
        /// any other field count.
        /// </summary>
        public int InstallLicense(
            string siteId,
            string installationPassword,
            string user,
            out InstallLicenseResponse installLicenseResponse
            )
        {
            if (siteId == null) throw new ArgumentNullException("siteId");
            if (installationPassword == null)
                throw new ArgumentNullException("installationPassword");
            if (user == null) throw new ArgumentNullException("user");
            installLicenseResponse = null;

            user = System.Web.HttpUtility.UrlEncode(user);
            var requestString = "LicInstall.php?site={0}&instid={1}&user={2}";
            requestString = string.Format(
                requestString,
                siteId,
                installationPassword,
                user);
        
            var url = ServerUrl + requestString;
            var dataStream = new DataStream(url)
            {
                IgnoreSentinelNotFound = true
            };
            if (!(dataStream.ErrorPending()))
            {
                var dataReceived = dataStream.DataReceived;
                // "response: x"
                if (dataReceived.Length > 10 && dataReceived[9] == '1')
                {
                    dataReceived = dataReceived.Remove(0, 10);
                    dataReceived = Rc4Encoder.Decrypt(dataReceived, LicenseUtils.GetOtherEncodeKey());
                    installLicenseResponse = new InstallLicenseResponse();
                    var values = dataReceived.Split(';');
                    //"PRODUCT_ABV;SITE_ID;CONCURRENT;VALIDATE;MAINTAINENCE_EXP_DATE" 
                    if (values.Length == 5)
                    {
                        installLicenseResponse.Product = values[0];
                        installLicenseResponse.SiteId = values[1];
                        // Each flag is true only for the exact text "1"; any other value reads as
                        // false.
                        installLicenseResponse.IsConcurrentLicense = values[2] == "1";
                        installLicenseResponse.ValidationRequired = values[3] == "1";
                        DateTime? maintainenceExpirationDate;
                      if (
                            LicenseUtils.TryExtractDateFromMMddyyyyFormat(values[4],
                                                                                     out maintainenceExpirationDate))
                            installLicenseResponse.MaintainenceExpirationDate =
                                maintainenceExpirationDate.Value;
                        else
                        {
                            throw new Exception(
                                string.Format("The date {0} was not in the expected format",
                                              values[4]));
                        }
                        // A payload with other than five fields skips this return and ends at the
                        // 0 below, with an empty response object already assigned to the out
                        // parameter.
                        return 1;

                    }
                    
                }
                else if(string.IsNullOrEmpty (dataReceived))
                {
                    // A refusal with an empty reply is logged as no response; otherwise the raw
                    // reply text is logged in the branch below.
                    _logger.Log("License Rejected: NO RESPONSE");
                    //no response
                }
                else
                {
                    _logger.Log(string.Format("License Rejected: {0}", dataReceived));
                }
            }
            Error = dataStream.ErrorMessage();
            if (!string.IsNullOrEmpty(Error))
            {
                _logger.Log(string.Format("Error :{0}\n ", Error));
            }
            return 0;
        }

        /// <summary>
        /// Changes the user name on an installation through LicenseUrl; this script takes its
        /// parameters under different names, with the installation id first.
        /// </summary>
        public int UpdateUserName(string siteId,
                          string installationPassword,
                          string user)
        {
            if (siteId == null) throw new ArgumentNullException("siteId");
            if (installationPassword == null)
                throw new ArgumentNullException("installationPassword");
            if (user == null) throw new ArgumentNullException("user");

            user = System.Web.HttpUtility.UrlEncode(user);
            var requestString = "LicNameChg.php?InstID={0}&SiteID={1}&User={2}";
            requestString = string.Format(
                requestString,
                installationPassword,
                siteId,
                user);
            var url = LicenseUrl + requestString;
            var dataStream = new DataStream(url)
            {
                IgnoreSentinelNotFound = true
            };

            if (!(dataStream.ErrorPending()))
            {
                var dataReceived = dataStream.DataReceived;
                // This reply has no prefix: success is a first character of '1', and an empty
                // reply counts as failure.
                if (dataReceived.Length > 0)
                {
                    if (dataReceived[0] == '1')
                    {
                        return 1;
                    }
                }
            }
            Error = dataStream.ErrorMessage();
            if (!string.IsNullOrEmpty(Error))
            {
                _logger.Log(string.Format("Error :{0}\n ", Error));
            }
            return 0;
        }

        /// <summary>
        /// Uninstalls one installation and returns 1 when the reply is longer than ten characters
        /// with '1' at index 9. unInstallDate is set to null and never assigned again, so callers
        /// get null on every path.
        /// </summary>
        public int UnInstallLicense(string siteId, string installationPassword, out DateTime? unInstallDate)
        {
            if (siteId == null) throw new ArgumentNullException("siteId");

            unInstallDate = null;
            var requestString = "LicUninstall.php?site={0}&instid={1}";
            requestString = string.Format(requestString, siteId, installationPassword);

            var url = ServerUrl + requestString;
            var dataStream = new DataStream(url)
            {
                IgnoreSentinelNotFound = true
            };
            if (!dataStream.ErrorPending())
            {
                var dataReceived = dataStream.DataReceived;
                if (dataReceived.Length > 10 && dataReceived[9] == '1')     // "response: 1"
                    return 1;
            }
            else       // timeout
            {
                // As in checkout, only the script address is logged, not the site and installation
                // id.
                _logger.Log(
                    string.Format("UnInstallLicense Failed:\n  Url :{0}\n  Resp:{1}\n", ServerUrl + "LicUninstall.php",
                                  dataStream.DataReceived));
            }
            Error = dataStream.ErrorMessage();
            if (!string.IsNullOrEmpty(Error))
            {
                _logger.Log(string.Format("Error :{0}\n ", Error));
            }
            return 0;
        }
        #endregion //METHODS
    }
}
