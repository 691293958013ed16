namespace DorriVia.Data
{
	#region Using Directives

	using System;

	#endregion Using Directives

	/// <summary>
	/// Service for performing read operations on Subcontractors.
	/// </summary>
	internal sealed class SubcontractorService : EstimateServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <c>SubcontractorService</c> class with the specified
		/// <see cref="EstimateConnectionInfo" /> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// An <see cref="EstimateConnectionInfo" /> object containing connection information for the target
		/// Estimate.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo" /> has an invalid value unique to a particular implementation.
		/// </exception>
		public SubcontractorService(EstimateConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		#endregion

		#region Private/Internal Properties

		/// <summary>
		/// Hides the base property with a cast to EstimateConnectionInfo. This holds because the
		/// only constructor accepts that type.
		/// </summary>
		internal new EstimateConnectionInfo ConnectionInfo
		{
			get
			{
				return (EstimateConnectionInfo) base.ConnectionInfo;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets all rows in the Subcontractor table.
		/// </summary>
		/// <returns>
		/// A <see cref="SubcontractorEntityCollection" /> object containing all rows in the Subcontractor table.
		/// </returns>
		public SubcontractorEntityCollection ReadSubcontractors()
		{
			// The public members of this internal class are reachable only from within the SDK
			// assembly.
			return UseStrategy((strategy) => strategy.ReadSubcontractors());
		}

		/// <summary>
		/// Reads a row from the Subcontractor table.
		/// </summary>
		/// <param name="companyId">Specifies the company identifier of the row.</param>
		/// <returns>
		/// A <see cref="SubcontractorEntity" /> object containing the row, or a <c>null</c> reference if no
		/// such row exists.
		/// </returns>
		public SubcontractorEntity ReadSubcontractor(Guid companyId)
		{
			// The company Guid is passed unchanged. A missing row yields null, as the
			// documentation states.
			return UseStrategy((strategy) => strategy.ReadSubcontractor(companyId));
		}

		/// <summary>
		/// Gets a count of all rows in the Subcontractor table.
		/// </summary>
		/// <returns>
		/// A count of all rows in the Subcontractor table.
		/// </returns>
		public int ReadSubcontractorCount()
		{
			return UseStrategy((strategy) => strategy.ReadSubcontractorCount());
		}
    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// The factory is disposed after each call, and the strategy receives the Estimate-typed
    /// connection.
    /// </summary>
    private TResult UseStrategy<TResult>(Func<ISubcontractorServiceStrategy, TResult> func)
		{
			EntityReadCacheSet cacheSet = GetNonNullReadCache();

			using(IServiceStrategyFactory strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				ISubcontractorServiceStrategy strategy = strategyFactory.CreateSubcontractorServiceStrategy(ConnectionInfo,
					ReadOptions, cacheSet);
				return func(strategy);
			}
		}

		#endregion
	}
}
