/*
 * Reads the named XML values stored for the connected estimate or Standard DB through three stored
 * procedures: all values, one value by name, and a count. Each row read becomes an Unchanged
 * entity that carries this strategy's connection info and read options.
 */
using System.Data;
using System.Data.Common;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Reads the named XML values an estimate or a Standard DB stores (the XmlStorage table).
    /// </summary>
    internal sealed class SqlXmlValueServiceStrategy : SqlServiceStrategy, IXmlValueServiceStrategy
    {
        internal SqlXmlValueServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        public XmlValueEntityCollection ReadXmlValues()
        {
            var result = new XmlValueEntityCollection();
            // The collection is created here and filled row by row through ReadEntity.
            Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.XmlStorageSelectStoredProcName, new[] { Helper.CreateEstimateIdParameter() }, result, ReadEntity);
            return result;
        }

        public XmlValueEntity ReadXmlValue(string name)
        {
            DbParameter[] parameters =
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter(XmlStorageValues.NameColumnName, name)
            };
            // Sends the estimate id together with the requested name; each returned row is turned
            // into an entity by ReadEntity.
            return Helper.ReadSingleFromStoredProcedure(StandardDBEstimateDBNames.XmlStorageSelectByNameStoredProcName, parameters, ReadEntity);
        }

        public int ReadXmlValueCount()
        {
            return (int)Helper.ReadScalarFromStoredProcedure(StandardDBEstimateDBNames.XmlStorageSelectCountStoredProcName, new[] { Helper.CreateEstimateIdParameter() });
        }

        private XmlValueEntity ReadEntity(IDataRecord reader)
        {
            // A StandardDBConnectionInfo uses the Standard DB row layout. Every other connection
            // info, such as an estimate's, is read with the estimate DB layout.
            XmlStorageValues values = ConnectionInfo is StandardDBConnectionInfo
                ? XmlStorageValues.StandardDBRead(reader)
                : XmlStorageValues.EstimateDBRead(reader);
            return new XmlValueEntity(values, EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
        }
    }
}
