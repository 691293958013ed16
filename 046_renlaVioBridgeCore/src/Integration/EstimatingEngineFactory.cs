/*
 * Finds the estimating engines exported through MEF and returns their contexts by application id.
 * MEF fills EstimatingEngineCollection with one export factory per engine, and each lookup creates
 * a new export from it. GetAllEstimatingEngines creates a context for every export except "PECom"
 * and records whether it is active. MultipleEstSourceExists counts the active engines from that
 * list the first time it is read and keeps the answer. The constructor reads the bridge settings
 * from the service locator to set SageEssentialInstalled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using CommonServiceLocator;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Core.Integration
{
    /// <summary>
    /// Defines MEFs by Application name and return IEstimatingApplicationContext instance
    /// </summary>
    [Export(typeof (IEstimatingEngineFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class EstimatingEngineFactory : IEstimatingEngineFactory
    {
        #region "Private Variables"
        private IBridgeSettings _bridgeSettings;
        /// <summary>
        /// Null until MultipleEstSourceExists first computes it; after that the value is reused for
        /// the life of this shared instance, so later changes in engine state are not picked up.
        /// </summary>
        private bool? _multipleEstSourceExists = null;
        #endregion

        #region "Construction"
        public EstimatingEngineFactory()
        {
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            // The match ignores case; any other value leaves SageEssentialInstalled false.
            if (String.Equals(_bridgeSettings.GetProgramDataSetting("InstallParameters.SAGE_SQL_PRODUCT")
                , "essential", StringComparison.InvariantCultureIgnoreCase))
            {
                SageEssentialInstalled = true;
            }
        }
        #endregion

        #region "Public Properties"
        /// <summary>
        /// Filled by MEF composition; every method below scans it in order and calls CreateExport
        /// again on each call.
        /// </summary>
        [ImportMany]
        public IEnumerable<ExportFactory<EstimateContext, IEstimatingEngineMetadata>> EstimatingEngineCollection{ get; set; }

        public bool SageEssentialInstalled { get; private set; }

        public bool MultipleEstSourceExists
        {
            get
            {
                if (_multipleEstSourceExists == null)
                {
                    // Leaves out the "MockEst" engine, ignoring case. Example: two active real
                    // engines plus an active mock gives a count of 2, so the result is true.
                    var list = GetAllEstimatingEngines().Where(item => item.IsActive).Where(est => !String.Equals(est.Id, "MockEst", StringComparison.CurrentCultureIgnoreCase));
                    _multipleEstSourceExists = list.Count() > 1;
                }
                return _multipleEstSourceExists.Value;
            }
        }
        #endregion

        #region "Public Functions"
        /// <summary>
        /// Get all Estimating system registered through mef
        /// </summary>
        /// <returns></returns>
        public IList<EstimatingSystemDto> GetAllEstimatingEngines()
        {
            IList<EstimatingSystemDto> estimateSystemList = new List<EstimatingSystemDto>();
            foreach (ExportFactory<EstimateContext, IEstimatingEngineMetadata> estimate in EstimatingEngineCollection)
            {
                // "PECom" exports are left out of this list, yet GetEstimatingEngine can still
                // return them because it applies no such filter.
                if (estimate.Metadata.ApplicationId == "PECom") 
                    continue;
                var estimateSystemDto = new EstimatingSystemDto
                    {
                        Id = estimate.Metadata.ApplicationId,
                        Name = estimate.Metadata.ApplicationDisplayName
                    };
                // Creating or querying a context can throw for one engine; the error is logged and
                // that engine is listed as inactive, with EstimateContext and FullDisplayName
                // unset, so the rest of the list is still built.
                try
                {
                    EstimateContext estimateContext = estimate.CreateExport().Value;
                    estimateSystemDto.EstimateContext = estimateContext;
                    estimateSystemDto.IsActive = estimateContext.IsActive();
                    estimateSystemDto.FullDisplayName = estimateContext.GetApplicationDisplayName(false);
                }
                catch(Exception ex)
                {
                    ServiceLocatorHelper.Instance.Logger.LogError(ex);
                    estimateSystemDto.IsActive = false;
                }
                estimateSystemList.Add(estimateSystemDto);
            }
            return estimateSystemList;
        }

        /// <summary>
        /// Get IEstimatingApplicationContext instance based on Application name
        /// </summary>
        /// <returns></returns>
        public IEstimateContext GetEstimatingEngine(string applicationId)
        {
            // The match is case-sensitive, unlike the takeoff factory; when ids repeat, the first
            // export wins.
            var engineExport =
                EstimatingEngineCollection.FirstOrDefault(v => v.Metadata.ApplicationId.Equals(applicationId));
            if (engineExport == null)
            {
                throw new EstimateEngineNotRegisteredException();
            }
            // Every call creates a new export and wraps it in EstimateContextWrapper.
            return new EstimateContextWrapper(engineExport.CreateExport().Value);
        }

        /// <summary>
        /// Same lookup as GetEstimatingEngine, but an unknown id returns false with a null result
        /// instead of throwing.
        /// </summary>
        public bool TryGetEstimatingEngine(string applicationId, out IEstimateContext result)
        {
            var engineExport =
                EstimatingEngineCollection.FirstOrDefault(v => v.Metadata.ApplicationId.Equals(applicationId));
            if (engineExport == null)
            {
                result = null;
                return false;
            }
            result = new EstimateContextWrapper(engineExport.CreateExport().Value);
            return true;
        }
        #endregion
    }
}
