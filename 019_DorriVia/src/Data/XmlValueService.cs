using System;

namespace DorriVia.Data
{
    /// <summary>
    /// Provides services via data connections that deal with Estimating <see cref="XmlValueEntity"/> objects.
    /// </summary>
    public sealed class XmlValueService : EstimateServiceBase
    {
        #region Constructors (3) 

        /// <overloads>
        /// Initializes a new instance of the <see cref="XmlValueService"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlValueService"/> class.
        /// </summary>
        /// <param name="connectionInfo">The data connection that defines how to
        /// access the Estimating data.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionInfo"/> was a <b>null</b> reference.</exception>
        /// <exception cref="ArgumentException">The <paramref name="connectionInfo"/> contained invalid values.</exception>
        public XmlValueService(EstimateConnectionInfo connectionInfo)
            : base(connectionInfo)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlValueService"/> class.
        /// </summary>
        /// <param name="connectionInfo">The data connection that defines how to
        /// access the Estimating data.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionInfo"/> was a <b>null</b> reference.</exception>
        /// <exception cref="ArgumentException">The <paramref name="connectionInfo"/> contained invalid values.</exception>
        public XmlValueService(StandardDBConnectionInfo connectionInfo)
            : base(connectionInfo)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlValueService"/> class.
        /// </summary>
        /// <param name="connectionInfo">The data connection that defines how to
        /// access the Estimating data.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionInfo"/> was a <b>null</b> reference.</exception>
        /// <exception cref="ArgumentException">The <paramref name="connectionInfo"/> contained invalid values.</exception>
        internal XmlValueService(ConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
            // The base class accepts any ConnectionInfo, but this service works only with the two
            // supported connection types. Any other type is rejected at construction, so the
            // strategy factory is never asked about an unsupported connection.
            if (!(connectionInfo is EstimateConnectionInfo) && !(connectionInfo is StandardDBConnectionInfo))
                throw CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
        }

        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (3) 

        /// <summary>
        /// Read all the <see cref="XmlValueEntity"/> objects from the database associated with the <see cref="ConnectionInfo"/>
        /// that was specified when instantiating this class.
        /// </summary>
        /// <returns>A <see cref="XmlValueEntityCollection"/> containing all the <see cref="XmlValueEntity"/>
        /// objects in the specified Estimating database.</returns>
        public XmlValueEntityCollection ReadXmlValues()
        {
            // Every public read goes through UseStrategy, so each call uses the current
            // connection, read options and cache.
            return UseStrategy<XmlValueEntityCollection>(
                delegate(IXmlValueServiceStrategy strategy)
                {
                    return strategy.ReadXmlValues();
                });
        }

        /// <summary>
        /// Read an <see cref="XmlValueEntity"/> from the database associated with the <see cref="ConnectionInfo"/>
        /// that was specified when instantiating this class.
        /// </summary>
        /// <param name="name">The name of the <see cref="XmlValueEntity"/> to read.</param>
        /// <returns>A <see cref="XmlValueEntity"/> in the specified Estimating database.</returns>
        public XmlValueEntity ReadXmlValue(string name)
        {
            return UseStrategy<XmlValueEntity>(
                delegate(IXmlValueServiceStrategy strategy)
                {
                    // The name is passed through unchanged. Any handling of null, empty or unknown
                    // names is left to the strategy.
                    return strategy.ReadXmlValue(name);
                });
        }

        /// <summary>
        /// Read the total number of <see cref="XmlValueEntity"/> objects in the database associated with the
        /// <see cref="ConnectionInfo"/> that was specified when instantiating this class.
        /// </summary>
        /// <returns>The number of <see cref="XmlValueEntity"/> objects in the specified Estimating database.</returns>
        public int ReadXmlValueCount()
        {
            return UseStrategy<int>(
                delegate(IXmlValueServiceStrategy strategy)
                {
                    // The count comes from a separate strategy call, so it can differ from the
                    // number of items returned by a separate ReadXmlValues call if the data
                    // changes in between.
                    return strategy.ReadXmlValueCount();
                });
        }

        // Private Methods (1) 

        private TResult UseStrategy<TResult>(Func<IXmlValueServiceStrategy, TResult> func)
        {
            // The read cache is fetched before the factory is created, and the same cache set is
            // handed to every strategy, so reads through this service can share cached results.
            var cacheSet = GetNonNullReadCache();
            // A new factory is created and disposed for every call. Nothing obtained from it may
            // outlive the call, so the delegate must fully produce its result before returning.
            using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = factory.CreateXmlValueServiceStrategy(ConnectionInfo, ReadOptions, cacheSet);
                // The result is computed inside the using block, so the factory is disposed only
                // after the strategy has finished. If the delegate throws, the factory is still
                // disposed and the exception propagates to the caller.
                return func(strategy);
            }
        }

        #endregion Methods 
    }
}
