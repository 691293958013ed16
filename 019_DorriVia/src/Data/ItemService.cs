using System;

namespace DorriVia.Data;

/// <summary>Provides services for querying <see cref="ItemEntity"/>.</summary>
public abstract class ItemService : EstimateServiceBase
{
    internal ItemService(ConnectionInfo connectionInfo)
        : base(connectionInfo)
    {
        // Only estimate, estimate database and standard database connections are accepted. Any
        // other kind is rejected here, so the service is never built around a connection it has no
        // strategy for.
        if (connectionInfo is not EstimateConnectionInfo
            && connectionInfo is not EstimateDBConnectionInfo
            && connectionInfo is not StandardDBConnectionInfo)
        {
            throw CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
        }
    }

    /// <summary>
    /// Gets the total number of rows from the database table corresponding to the service.
    /// </summary>
    /// <returns>Returns the total number of rows.</returns>
    public int ReadItemCount() =>
        UseStrategy(strategy => strategy.ReadItemCount());

    /// <summary>
    /// Reads all of the <see cref="MaterialClassEntity">material class</see> instances from the database.
    /// </summary>
    /// <returns>Returns <see cref="MaterialClassEntity">material class</see> instances.</returns>
    public MaterialClassEntityCollection ReadMaterialClasses() =>
        UseStrategy(strategy => strategy.ReadMaterialClasses());

    /// <summary>
    /// Reads the <see cref="MaterialClassEntity">material class</see> with the specified name from the database.
    /// </summary>
    /// <param name="materialClassName">The name of the desired <see cref="MaterialClassEntity">material class</see>.</param>
    /// <returns>Returns the corresponding <see cref="MaterialClassEntity">material class</see>, if one was found.</returns>
    public MaterialClassEntity ReadMaterialClass(string materialClassName) =>
        UseStrategy(strategy => strategy.ReadMaterialClass(materialClassName));

    /// <summary>
    /// Gets the total number of material classes.
    /// </summary>
    /// <returns>Returns the total number of material classes.</returns>
    public int ReadMaterialClassCount() =>
        UseStrategy(strategy => strategy.ReadMaterialClassCount());

    /// <summary>
    /// Reads all of the <see cref="ItemAttachmentEntity">item attachment</see> instances from the database.
    /// </summary>
    /// <returns>Returns <see cref="ItemAttachmentEntity">item attachment</see> instances.</returns>
    public ItemAttachmentEntityCollection ReadItemAttachments() =>
        UseStrategy(strategy => strategy.ReadItemAttachments());

    /// <summary>
    /// Gets the total number of item attachments.
    /// </summary>
    /// <returns>Returns the total number of item attachments.</returns>
    public int ReadItemAttachmentCount() =>
        UseStrategy(strategy => strategy.ReadItemAttachmentCount());

    /// <summary>
    /// The strategy call returns nothing, so the lambda returns 0 to fit UseStrategy's
    /// result-returning signature. The 0 is discarded.
    /// </summary>
    internal void UpdateJobCostCategories(ItemEntity entity) =>
        UseStrategy(strategy =>
                    {
                        strategy.UpdateJobCostCategories(entity);
                        return 0;
                    });

    internal ItemAttachmentEntity ReadItemAttachmentByItemIdAndName(int itemId, string name) =>
        UseStrategy(strategy => strategy.ReadItemAttachmentByItemIdAndName(itemId, name));

    internal ItemAttachmentEntityCollection ReadItemAttachmentsByItemId(int itemId) =>
        UseStrategy(strategy => strategy.ReadItemAttachmentsByItemId(itemId));

    /// <summary>
    /// A new strategy factory is created for every call and disposed when the call returns, so a
    /// strategy must not be kept or used after func returns. The read cache is taken first and
    /// handed to each strategy, so repeated reads share cached data across calls.
    /// </summary>
    private TResult UseStrategy<TResult>(Func<IItemServiceStrategy, TResult> func)
    {
        var cacheSet = GetNonNullReadCache();
        using var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory();
        // An estimate connection gets the estimate item strategy. Every other accepted connection
        // falls through to the standard database strategy below.
        if (ConnectionInfo is EstimateConnectionInfo estimateConnectionInfo)
        {
            var strategy = strategyFactory.CreateEstimateItemServiceStrategy(
                estimateConnectionInfo,
                ReadOptions,
                cacheSet);
            return func(strategy);
        }

        var standardDBConnectionInfo = (StandardDBConnectionInfo)ConnectionInfo;
        var standardDBStrategy = strategyFactory.CreateStandardDBItemServiceStrategy(
            standardDBConnectionInfo,
            ReadOptions,
            cacheSet);
        return func(standardDBStrategy);
    }
}
