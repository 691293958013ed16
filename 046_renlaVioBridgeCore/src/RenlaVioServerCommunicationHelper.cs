/*
 * Sends web requests to a license server and a notification server, and reduces each reply to an
 * integer status plus the trimmed response text. Both methods catch and log every exception and
 * hand back an empty response on failure, so callers branch on the returned code rather than on
 * exceptions.
 */
using renlaVio.Bridge.Infrastructure.Logging;
using System;
using System.Net;
using System.IO;
using System.ComponentModel.Composition;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// Exported through MEF under its interface with Shared creation, so a container supplies a
    /// single instance; the logger comes through the importing constructor.
    /// </summary>
    [Export(typeof(IRenlaVioServerCommunicationHelper))]

    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RenlaVioServerCommunicationHelper : IRenlaVioServerCommunicationHelper
    {
        #region Readonly/Constants
        private readonly ILogger _logger;
        private const string LicenseServerResponsePrefixString = "SBLICSRVR";
        #endregion Readonly/Constants

        /// <summary>
        /// Method has contructor injection
        /// </summary>
        /// <param name="logger"></param>
        [ImportingConstructor]
        public RenlaVioServerCommunicationHelper(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns 1 or 0 from the reply's leading digit, and 2 with an empty response when no
        /// usable reply arrived. That covers an exception, no stream, an empty body, or a body
        /// lacking the required prefix.
        /// </summary>
        public int CallLicenseServer(string url,out string response, bool postRequest = false, bool licensePrefixResponseRequired=true)
        {
            try
            {
                var myRequest = System.Net.WebRequest.Create(url);
                if (postRequest)
                {
                    // Only the method changes; no request body is written.
                    myRequest.Method = "POST";
                }

                var myResponse = myRequest.GetResponse();
                var responseStream = myResponse.GetResponseStream();

                if (responseStream != null)
                {

                    var sr = new System.IO.StreamReader(responseStream);
                    response = sr.ReadToEnd().Trim();

                 
                    if (!string.IsNullOrEmpty(response))
                    {
                        // With licensePrefixResponseRequired false, any non-empty reply is
                        // accepted and nothing is stripped.
                        if (response.StartsWith(LicenseServerResponsePrefixString) || !licensePrefixResponseRequired)
                        {
                            if (licensePrefixResponseRequired)
                            {
                                response = response.Substring(LicenseServerResponsePrefixString.Length, (response.Length - LicenseServerResponsePrefixString.Length));
                            }
                           

                            int returnValue;
                            // A leading 1 yields 1 and any other digit yields 0, and the digit is
                            // removed: a stripped reply of "1OK" returns 1 with response "OK". If
                            // the first character isn't a digit, TryParse leaves returnValue at 0
                            // and response keeps its full text.
                            if (int.TryParse(response.Substring(0, 1), out returnValue))
                            {
                                if (returnValue == 1)
                                    returnValue = 1;
                                else
                                    returnValue = 0;
                                response = response.Substring(1, response.Length - 1);

                            }
                            sr.Close();
                            responseStream.Close();
                            return returnValue;
                        }
                        
                    }
                }
                

            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
            }
            response = string.Empty;
            return 2;

        }

        /// <summary>
        /// Returns 1 with the whole trimmed body when a stream is obtained. Otherwise, including
        /// after any logged exception, it returns 0 with an empty response.
        /// </summary>
        public int CallNotificationServer(string url, out string response)
        {
            try
            {
                var myRequest = System.Net.WebRequest.Create(url);
                var myResponse = myRequest.GetResponse();
                var responseStream = myResponse.GetResponseStream();
                if (responseStream != null)
                {
                    var sr = new System.IO.StreamReader(responseStream);
                    response = sr.ReadToEnd().Trim();
                    sr.Close();
                    responseStream.Close();
                    return 1;

                }


            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
            }
            response = string.Empty;
            return 0;

        }

      

    }
}
