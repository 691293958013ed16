using System;
using System.Collections.Generic;

namespace DorriVia.Data;

/// <summary>Provides services for querying <see cref="LocationEntity"/>.</summary>
public sealed class LocationService : EstimateServiceBase
{
    /// <summary>
    /// Initializes a new instance of <see cref="LocationService"/>.
    /// </summary>
    /// <exception cref="ArgumentNullException">The specified argument is <see langword="null"/>.</exception>
    public LocationService(EstimateConnectionInfo connectionInfo)
        : base(connectionInfo)
    {
    }

    /// <summary>
    /// This hides the base property with the narrower connection type. The cast holds because the
    /// only constructor takes an EstimateConnectionInfo.
    /// </summary>
    internal EstimateConnectionInfo ConnectionInfo => (EstimateConnectionInfo)base.ConnectionInfo;

    /// <summary>
    /// Returns all <see cref="LocationEntity">entities</see> defined for the associated <see cref="ConnectionInfo">connection</see>.
    /// </summary>
    /// <returns>Returns the <see cref="LocationEntity">entities</see>.</returns>
    public LocationEntityCollection ReadLocations() =>
        UseStrategy(strategy => strategy.ReadLocations());

    /// <summary>
    /// Returns the <see cref="LocationEntity"/> matching the specified unique <paramref name="locationName"/>
    /// from the database in the associated <see cref="ConnectionInfo">connection</see>.
    /// </summary>
    /// <param name="locationName">A valid <see cref="LocationEntity">location</see>'s unique <see cref="LocationEntity.LocationName">name</see>.</param>
    /// <returns>Returns the matching <see cref="LocationEntity"/> or <see langword="null"/> if no matching <see cref="LocationEntity"/> was found.</returns>
    public LocationEntity ReadLocation(string locationName)
    {
        // The name is passed through the same formatting that location names use, so the lookup
        // compares the formatted form, not the caller's raw text.
        locationName = LocationEntity.FormatName(locationName);
        return UseStrategy(strategy => strategy.ReadLocation(locationName));
    }

    /// <summary>
    /// Gets the total number of rows from the database table corresponding to the service.
    /// </summary>
    /// <returns>Returns the total number of rows.</returns>
    public int ReadLocationCount() =>
        UseStrategy(strategy => strategy.ReadLocationCount());

    /// <summary>
    /// This maps each given location to the set of estimate items that reference it. The strategy
    /// does the work.
    /// </summary>
    internal IDictionary<LocationEntity, ISet<EstimateItemEntity>> ReadEntitiesReferencingLocations(
        IList<LocationEntity> entities) =>
        UseStrategy(strategy => strategy.ReadEntitiesReferencingLocations(entities));

    /// <summary>
    /// The factory is created and disposed per call, so the strategy is valid only inside func. The
    /// shared read cache is passed in, so cached data outlives each strategy.
    /// </summary>
    private TResult UseStrategy<TResult>(Func<ILocationServiceStrategy, TResult> func)
    {
        var cacheSet = GetNonNullReadCache();
        using var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory();
        var strategy = strategyFactory.CreateLocationServiceStrategy(
            ConnectionInfo,
            ReadOptions,
            cacheSet);
        return func(strategy);
    }
}
