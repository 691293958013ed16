/*
 * Declares the single factory through which the data layer obtains its service strategies, with
 * one Create method per entity area. Each method takes the connection details for the store that
 * area reaches. Most also take entity read options and an entity read cache set, while a few take
 * the connection details alone. The factory derives from IDisposable, so its owner must dispose it
 * when finished with it.
 */
namespace DorriVia.Data
{
    internal interface IServiceStrategyFactory : System.IDisposable
    {
        IAddressBookDBServiceStrategy CreateAddressBookDBServiceStrategy(AddressBookDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        /// <summary>
        /// Alternate, city cost index, crew, model, phase, subcategory, unit, WBS and XML value
        /// strategies take the general ConnectionInfo rather than an estimate or standard database
        /// specific type.
        /// </summary>
        IAlternateServiceStrategy CreateAlternateServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        /// <summary>
        /// Branch, layout, DB and instance strategies take only connection details, so no read
        /// options or cache set reach them.
        /// </summary>
        IBranchServiceStrategy CreateBranchServiceStrategy(EstimateDBConnectionInfo connectionInfo);
        ICityCostIndexServiceStrategy CreateCityCostIndexServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        ICrewServiceStrategy CreateCrewServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IDBServiceStrategy CreateDBServiceStrategy(InstanceConnectionInfo connectionInfo);
        IEstimateAssemblyServiceStrategy CreateEstimateAssemblyServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        /// <summary>
        /// The estimate DB strategy is the only one here that is given read options without a cache
        /// set.
        /// </summary>
        IEstimateDBServiceStrategy CreateEstimateDBServiceStrategy(EstimateDBConnectionInfo connectionInfo, EntityReadOptions readOptions);
        IEstimateItemServiceStrategy CreateEstimateItemServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IEstimateServiceStrategy CreateEstimateServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        /// <summary>
        /// Formula and the standard database assembly, item and database strategies below use
        /// StandardDBConnectionInfo.
        /// </summary>
        IFormulaServiceStrategy CreateFormulaServiceStrategy(StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IInstanceServiceStrategy CreateInstanceServiceStrategy(InstanceConnectionInfo connectionInfo);
        ILayoutServiceStrategy CreateLayoutServiceStrategy(EstimateDBConnectionInfo connectionInfo);
        ILocationServiceStrategy CreateLocationServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IModelServiceStrategy CreateModelServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IPhaseServiceStrategy CreatePhaseServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        /// <summary>
        /// Security shares EstimateDBConnectionInfo with branch, layout and estimate DB, but unlike
        /// branch and layout it also gets read options and a cache set.
        /// </summary>
        ISecurityServiceStrategy CreateSecurityServiceStrategy(EstimateDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IStandardDBAssemblyServiceStrategy CreateStandardDBAssemblyServiceStrategy(StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IStandardDBItemServiceStrategy CreateStandardDBItemServiceStrategy(StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        /// <summary>
        /// Unlike the standard database strategies around it, the standard database link strategy
        /// is built from EstimateConnectionInfo, like the estimate, item, assembly, location and
        /// subcontractor strategies.
        /// </summary>
        IStandardDBLinkServiceStrategy CreateStandardDBLinkServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IStandardDBServiceStrategy CreateStandardDBServiceStrategy(StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        ISubcategoryServiceStrategy CreateSubcategoryServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        ISubcontractorServiceStrategy CreateSubcontractorServiceStrategy(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IUnitServiceStrategy CreateUnitServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IWbsServiceStrategy CreateWbsServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
        IXmlValueServiceStrategy CreateXmlValueServiceStrategy(ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCacheSet);
    }
}
