using System;
using System.Linq;

namespace DorriVia.Data
{
    /// <summary>A service for reading Standard Database Link data from an estimate database.</summary>
    public sealed class StandardDBLinkService : EstimateServiceBase
    {
        /// <summary>
        /// Standard database links exist only in an estimate database, so no standard database
        /// constructor is offered.
        /// </summary>
        public StandardDBLinkService(EstimateConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        /// <summary>
        /// This hides the base property so the factory receives an EstimateConnectionInfo. The cast
        /// holds because the only constructor takes that type.
        /// </summary>
        internal EstimateConnectionInfo ConnectionInfo
        {
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
        }

        /// <summary>
        /// Reads and returns a <see cref="StandardDBLinkEntityCollection"/> containing all the <see cref="StandardDBLinkEntity"/> objects in the database.
        /// </summary>
        /// <returns>A <see cref="StandardDBLinkEntityCollection"/> containing all <see cref="StandardDBLinkEntity"/> objects read from the database, 
        /// or <c>null</c> if not found.</returns>
        public StandardDBLinkEntityCollection ReadStandardDBLinks()
        {
            return UseStrategy(strategy => strategy.ReadStandardDBLinks());
        }

        /// <summary>
        /// Reads and returns a <see cref="StandardDBLinkEntity"/> with the specified standard database identifier.
        /// </summary>
        /// <param name="standardDBId">The identity of the standard database to read.</param>
        /// <returns>A <see cref="StandardDBLinkEntity"/> with the specified <paramref name="standardDBId"/>, or <c>null</c> if not found.</returns>
        public StandardDBLinkEntity ReadStandardDBLink(Guid standardDBId)
        {
            return UseStrategy(strategy => strategy.ReadStandardDBLink(standardDBId));
        }

        /// <summary>
        /// Reads and returns the number of <see cref="StandardDBLinkEntity"/> objects.
        /// </summary>
        /// <returns>Number of <see cref="StandardDBLinkEntity"/> objects.</returns>
        public Int32 ReadStandardDBLinkCount()
        {
            return UseStrategy(strategy => strategy.ReadStandardDBLinkCount());
        }

        /// <summary>
        /// Write provide entity to storage.
        /// </summary>
        /// <param name="entity">The <see cref="StandardDBLinkEntity"/> to write.</param>
        public void WriteActiveStandardDBLink(StandardDBLinkEntity entity)
        {
            // This is a write made through the same per-call factory as the reads. The dummy zero
            // return only satisfies UseStrategy's generic result.
            UseStrategy(strategy =>
            {
                strategy.WriteActiveStandardDBLink(entity);
                return 0;
            });
        }

        /// <summary>
        /// Reads and returns the active <see cref="StandardDBLinkEntity"/>.
        /// </summary>
        /// <returns>The active <see cref="StandardDBLinkEntity"/>.</returns>
        public StandardDBLinkEntity ReadActivateStandardDBLink()
        {
            return UseStrategy(strategy => strategy.ReadActivateStandardDBLink());
        }

        /// <summary>
        /// Reads and returns a <see cref="StandardDBLinkEntity"/> with the specified standard database link identity.
        /// </summary>
        /// <param name="standardDBLinkId">The identity of the <see cref="StandardDBLinkEntity"/> to read.</param>
        /// <returns>A <see cref="StandardDBLinkEntity"/> with the specified <paramref name="standardDBLinkId"/>, or <c>null</c> if not found.</returns>
        internal StandardDBLinkEntity ReadStandardDBLinkById(Int32 standardDBLinkId)
        {
            return UseStrategy(strategy => strategy.ReadStandardDBLinkById(standardDBLinkId));
        }

        /// <summary>
        /// A short-lived factory is created per call and disposed after the delegate runs, while
        /// the read cache is shared across calls.
        /// </summary>
        private TResult UseStrategy<TResult>(Func<IStandardDBLinkServiceStrategy, TResult> func)
        {
            EntityReadCacheSet readCacheSet = GetNonNullReadCache();
            using (IServiceStrategyFactory factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                IStandardDBLinkServiceStrategy strategy = factory.CreateStandardDBLinkServiceStrategy(ConnectionInfo, ReadOptions, readCacheSet);
                return func(strategy);
            }
        }
    }
}
