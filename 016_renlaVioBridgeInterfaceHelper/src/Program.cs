/*
 * Answers a "/license" request by printing one JSON line that describes the license state of the
 * first core-license product listed under the current user's registry License key. An empty MEF
 * container is given the text logger as its only export, and ServiceLocator is pointed at an
 * adapter over it, so ILogger lookups through ServiceLocator resolve to that logger. The product's
 * serial is loaded into an SbLicense, and an active concurrent license is checked against the
 * license server's status report. With --autocheckout, a license not held by this site is checked
 * out. The shared error string decides at the end whether every flag is reset to false.
 */
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Net;

namespace renlaVio.Bridge.InterfaceHelper
{
    class Program
    {
        /// <summary>
        /// 3 * 60 = 180, passed as the check interval to ConcurrentCheckOut.
        /// </summary>
        static double _checkInterval = 3 * 60;

        static void Main(string[] args)
        {

            // Log file name changes per day, e.g. "norriVex 5 Mar.txt" under the temp folder, so
            // runs on the same day share one file.
            ILogger textLogger = new TextFileLogger(Path.Combine(Path.Combine(Path.GetTempPath(), "norriVex"), (string.Format("norriVex {0}.txt", (DateTime.Now.ToString("d MMM"))))));
           
            // Set only by "--debug", which makes Log echo its messages to the console as well as
            // to the file.
            bool debugMode = false;
            

            //Initialize MEF
            var container = new CompositionContainer(new AggregateCatalog(), new CompositionContainer[] { });
            // Registers the existing logger instance as the ILogger export that the adapter's
            // GetExports calls can return.
            System.ComponentModel.Composition.AttributedModelServices.ComposeExportedValue<ILogger>(container, textLogger);
            var mefAdapter = new MockServiceLocatorAdapter(container);
            // Every ServiceLocator lookup from here on goes through this one adapter.
            ServiceLocator.SetLocatorProvider(() => mefAdapter);

            //start
            bool validArgument = false;
            // Starts with both bools false and every nullable flag and string null, so anything
            // never determined stays out of the JSON.
            var result = new LicenseResponse();
            // Shared by LoadFromSettingString, ConcurrentCheckOut and the outer catch; any
            // non-empty value at the end clears all four status flags.
            string error = string.Empty;
            bool autoCheckOut = false;
            // Only args[0] selects the command; any other first argument, or no arguments at all,
            // gives the invalid-request message.
            if (args != null && args.Length != 0)
            {
                string arg = args[0];

                if (arg == "/license")
                {
                    validArgument = true;

                    //Is debug mode 
                    if (args.Length > 1 && args.ToList().Contains("--debug"))
                    {
                        debugMode = true;
                    }



                    //read registry 
                    RegistryHelper regLicenseManager = new RegistryHelper(Registry.CurrentUser, @"SOFTWARE\\renlaVio\\raldaVo\License");
                    // Each value name is either a product abbreviation or "other".
                    var keys = regLicenseManager.GetValueNames();
                    
                    // write all keys found to log
                    Log(textLogger, debugMode, string.Format("Found the following license keys: {0}", string.Join(",", keys)));

                    // get the current site id
                    string id = LicenseUtils.GetSiteId();
                    Log(textLogger, debugMode, string.Format("Current SiteID: {0}", id));

                    SbLicense licenseInfo = null;
                    SbProduct currentProduct = null;
                    string otherValue = string.Empty;

                    // Auto Check Out (ACO) will try to check out a concurrent license if license is valid for current environemnt, but currently checked out by another environment
                    if (args.Length > 1 && args.ToList().Contains("--autocheckout"))
                    {
                        Log(textLogger, debugMode, "--autocheckout is true");
                        autoCheckOut = true;

                    }

                    // Stops at the first name that maps to a core-license product, so "other" is
                    // read only if it comes before that name; unknown names and non-core products
                    // are skipped.
                    foreach (string key in keys)
                    {
                        // Lowercased, so "Other" or "OTHER" match too.
                        if (key.ToLower() == "other")
                        {
                            otherValue = regLicenseManager.ReadKey(key);
                        }
                        else
                        {
                            currentProduct = SbProductManager.GetProduct(key);
                            if (currentProduct != null && currentProduct.ProductType == Common.SbProductType.CoreLicense) //exclude Estimators
                            {
                                result.Product = currentProduct.Abbreviation;
                                // A non-null licenseInfo is what marks that a core license was
                                // found.
                                licenseInfo = new SbLicense(id);
                                result.IsLicenseInstalled = true;
                                Log(textLogger, debugMode, string.Format("Core license found: {0}", currentProduct.Abbreviation));
                                break; // sometimes keys have all uppercase or some other case like (ESTIMATE for ESTIMATE) so we are checking with lower
                            }
                        }
                    }

                    // we found a core license
                    if (licenseInfo != null)
                    {
                        try
                        {
                            string serial = regLicenseManager.ReadKey(currentProduct.Abbreviation);

                            // load license details
                            licenseInfo.LoadFromSettingString(currentProduct, serial, out error);

                            // no errors?
                            if (string.IsNullOrEmpty(error))
                            {
                                result.IsLicenseInstalled = true;
                                // An expired or uninstalled license leaves IsActive false and
                                // IsConcurrent null, so IsConcurrent is omitted from the JSON.
                                if (!licenseInfo.Expired && ! licenseInfo.IsUnistalled)
                                {
                                    result.IsActive = true;

                                    if (licenseInfo.IsConcurrent)
                                    {
                                        Log(textLogger, debugMode, "Concurrent license found");
                                        Log(textLogger, debugMode, "Fetching concurrent license status");
                                        result.IsConcurrent = true;

                                        // create a license server agent without having a license server collection
                                        renlaVio.Bridge.Core.License.LicenseServerAgent licenseServerAgent;
                                        licenseServerAgent = new renlaVio.Bridge.Core.License.LicenseServerAgent(textLogger);

                                        // The report URL is built from the installation password
                                        // alone, passed as a single-item collection.
                                        string reportUrl = licenseServerAgent.GetStatusReportUrl(new System.Collections.ObjectModel.Collection<string> { licenseInfo.InstallationPassword }, 0);
                                        using (WebClient wc = new WebClient())
                                        {
                                            wc.Headers.Add("User-Agent", "norriVex");
                                            string jsonResponse = wc.DownloadString(reportUrl);


                                            // A plain substring test on the raw response: site id
                                            // "1234" counts as checked out if "(1234)" appears
                                            // anywhere in the text.
                                            if (jsonResponse.Contains(string.Format("({0})", id)))
                                            {
                                                result.IsLicenseCheckedOut = true;
                                            }
                                            else
                                            {
                                                result.IsLicenseCheckedOut = false;
                                            }

                                        }

                                        Log(textLogger, debugMode, string.Format("The concurrent license status is {0}", result.IsLicenseCheckedOut != null && result.IsLicenseCheckedOut.Value ? "checked out" : "not checked out"));

                                        // Do ACO if license not checked out
                                        if (!result.IsLicenseCheckedOut.Value && autoCheckOut)
                                        {

                                            try
                                            {
                                                string encodeKey = LicenseUtils.GetOtherEncodeKey();
                                                string jsonData = Rc4Encoder.Decrypt(otherValue, encodeKey);
                                                // Needs at least three ';'-separated fields; fewer
                                                // throw IndexOutOfRangeException, which is caught
                                                // below.
                                                string env = jsonData.Split(';')[2];

                                                string password = licenseInfo.InstallationPassword;
                                                // Passes the MainWndLayout value from the Settings
                                                // key as the file name for the checkout.
                                                string fileName = new RegistryHelper(Registry.CurrentUser, @"SOFTWARE\\renlaVio\\raldaVo\Settings").ReadKey("MainWndLayout");
                                                licenseServerAgent.ConcurrentCheckOut(id, fileName, new System.Collections.ObjectModel.Collection<string> { password }, _checkInterval, env, out error);
                                                // Set even if ConcurrentCheckOut reports through
                                                // error; a non-empty error is then cleared by the
                                                // final reset.
                                                result.IsLicenseCheckedOut = true;

                                            }
                                            catch (Exception ex)
                                            {
                                                // Leaves error unchanged, so the other flags keep
                                                // their values and only the checkout is reported as
                                                // failed.
                                                result.Error = ex.ToString();
                                                result.IsLicenseCheckedOut = false;
                                                textLogger.LogError(ex);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        result.IsConcurrent = false;
                                    }

                                }

                            }

                        }
                        catch (Exception ex)
                        {
                            // Catches failures from loading, the status download or logging;
                            // setting error makes the final block clear every flag.
                            error = ex.Message;
                            textLogger.LogError(ex);
                            result.Error = ex.ToString();
                        }
                    }

                    // For example, a serial that fails to load leaves an error here, and the JSON
                    // then shows the license as not installed even though a key was found.
                    if (!string.IsNullOrEmpty(error))
                    {
                        Log(textLogger, debugMode, string.Format("An error occured when reading the license: {0}", error));
                        result.IsLicenseInstalled = false;
                        result.IsActive = false;
                        result.IsConcurrent = false;
                        result.IsLicenseCheckedOut = false;
                    }


                    // Null members are dropped; with no core license the output is
                    // {"IsLicenseInstalled":false,"IsActive":false}.
                    Console.WriteLine(JsonConvert.SerializeObject(result, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
                }
            }

            if (validArgument == false)
            {
                Console.WriteLine("Invalid request. Please make sure you are passing the correct arguments.");
            }
        }

        /// <summary>
        /// Always writes to the log file; in debug mode the message also goes to standard output,
        /// where it appears ahead of the JSON line.
        /// </summary>
        private static void Log(ILogger textLogger, bool debugMode, string message)
        {
            if (debugMode)
            {
                Console.WriteLine(message);
            }

            textLogger.Log(message);
        }

    }
}
