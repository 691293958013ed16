/*
 * Finds the takeoff engines exported through MEF and returns them by application id.
 * GetAllTakeoffEngines builds one DTO per export. Licence registration comes from the service
 * locator's license manager, and active state comes from a context created just for that check.
 * GetTakeoffEngine and TryGetTakeoffEngine match ids ignoring case and return the created context
 * without a wrapper. The name and abbreviation lookups match case-sensitively, and on failure they
 * log the error and return an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using CommonServiceLocator;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.TakeoffInterface;

namespace renlaVio.Bridge.Core.Integration
{
    /// <summary>
    /// Defines MEFs by Application name and return ITakeoffProjectContext instance
    /// </summary>
    [Export(typeof(ITakeoffEngineFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TakeoffEngineFactory : ITakeoffEngineFactory
    {
        #region "Public Properties"
        /// <summary>
        /// Filled by MEF composition; every lookup below scans it in order.
        /// </summary>
        [ImportMany]
        public IEnumerable<ExportFactory<TakeoffProjectContext, ITakeoffEngineMetadata>> TakeoffEngineCollection { get; set; }
        #endregion

        #region "Public Functions"
        /// <summary>
        /// Get all Takeoff System registerd thtough mef
        /// </summary>
        /// <returns>Collection under DTO TakeoffSystem</returns>
        public IList<TakeoffSystemDto> GetAllTakeoffEngines()
        {
            // The license manager is fetched once per call and asked about each engine; engines
            // are listed whether or not they are registered.
            SbLicenseManager licManager = ServiceLocatorHelper.Instance.LicenseManager;
            IList<TakeoffSystemDto> takeoffSystemList = new List<TakeoffSystemDto>();
            foreach (ExportFactory<TakeoffProjectContext, ITakeoffEngineMetadata> takeoff in TakeoffEngineCollection)
            {
                var takeoffSystemDto = new TakeoffSystemDto
                {
                    Id = takeoff.Metadata.ApplicationId,
                    Name = takeoff.Metadata.ApplicationDisplayName,
                    IsRegistered = licManager.IsTakeoffInterfaceRegistered(takeoff.Metadata.ApplicationId)
                };
                // The context is created only to read IsActive and is not kept in the DTO; if it
                // throws, the error is logged and the engine is listed as inactive, and the loop
                // goes on.
                try
                {
                    ITakeoffProjectContext takeoffProjectContext = takeoff.CreateExport().Value;
                    takeoffSystemDto.IsActive = takeoffProjectContext.IsActive();
                }
                catch (Exception ex)
                {
                    ServiceLocatorHelper.Instance.Logger.LogError(ex);
                    takeoffSystemDto.IsActive = false;
                }
                takeoffSystemList.Add(takeoffSystemDto);
            }
            return takeoffSystemList;
        }


        public bool TryGetTakeoffEngine(string applicationId, out ITakeoffProjectContext tkoContext)
        {
            // Set first so the out value is null whenever the method returns false.
            tkoContext = null;
            var engineExport =
               TakeoffEngineCollection.FirstOrDefault(v => v.Metadata.ApplicationId.Equals(applicationId, StringComparison.InvariantCultureIgnoreCase));
            if (engineExport == null)
            {
                return false;
            }
            tkoContext = engineExport.CreateExport().Value;
            return true;
            
        }
        /// <summary>
        /// Get ITakeoffApplicationContext instance based on system name
        /// </summary>
        /// <param name="applicationId"></param>
        /// <returns></returns>
        public ITakeoffProjectContext GetTakeoffEngine(string applicationId)
        {
            var engineExport =
                TakeoffEngineCollection.FirstOrDefault(v => v.Metadata.ApplicationId.Equals(applicationId, StringComparison.InvariantCultureIgnoreCase));
            if (engineExport == null)
            {
                // An unknown id throws TkoSystemUnRegisteredException instead of returning null.
                throw new TkoSystemUnRegisteredException();
            }
            return engineExport.CreateExport().Value;
        }

        public string GetTakeoffEngineName( string applicationId )
        {
            try
            {
                // Case-sensitive match, unlike the getters above. First throws when nothing
                // matches, and the catch turns that into a logged error and an empty string.
                return TakeoffEngineCollection.First(item => item.Metadata.ApplicationId == applicationId).Metadata.ApplicationDisplayName;

            }
            catch (Exception ex)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(ex);
            }
            return string.Empty;
        }

        public string GetTakeoffEngineAbbreviation( string applicationId )
        {
            try
            {
                // "Naviswork" returns "NAV" before the collection is searched; every other id gets
                // its full display name.
                if ( applicationId == "Naviswork" )
                    return "NAV";
                return TakeoffEngineCollection.First(item => item.Metadata.ApplicationId == applicationId).Metadata.ApplicationDisplayName;
            }
            catch (Exception ex)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(ex);
            }
            return string.Empty;
        }
        #endregion
    }
}
